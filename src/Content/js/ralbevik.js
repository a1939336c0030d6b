// RalbeVik: the views' calls to the module's script services (ASMX answering JSON) and uploads.
var RalbeVik = {
    // POST /DesktopModules/RalbeVik/Ajax/<service>.asmx/<method> with a JSON body; done gets the answer's d.
    call: function (service, method, data, done) {
        var request = new XMLHttpRequest();
        request.open('POST', '/DesktopModules/RalbeVik/Ajax/' + service + '.asmx/' + method, true);
        request.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        request.onload = function () {
            if (request.status === 200 && done) {
                done(JSON.parse(request.responseText).d);
            }
        };
        request.send(JSON.stringify(data || {}));
    },
    // The services turn a backquote back into an apostrophe.
    text: function (value) {
        return String(value || '').replace(/'/g, '`');
    },
    // Posts a file as Filedata to the upload handler; done gets {FileId, FileName}.
    upload: function (file, done) {
        var form = new FormData();
        form.append('Filedata', file);
        var request = new XMLHttpRequest();
        request.open('POST', '/DesktopModules/RalbeVik/Ajax/UploadHandler.ashx', true);
        request.onload = function () {
            if (request.status === 200 && request.responseText.charAt(0) === '{') {
                done(JSON.parse(request.responseText));
            }
        };
        request.send(form);
    },
    // Shows the hidden success message a view placed in its message placeholder.
    showSuccess: function () {
        var messages = document.querySelectorAll('.dnnFormSuccess');
        for (var i = 0; i < messages.length; i++) {
            messages[i].style.display = '';
        }
    }
};
