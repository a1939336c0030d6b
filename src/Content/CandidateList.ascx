<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.CandidateList" %>
<div class="CandidateList">
    <h2><asp:Label ID="lblCandidatesTab" runat="server" resourcekey="lblCandidatesTab" /></h2>
    <div class="dnnFormItem">
        <asp:Label ID="lblJobListings" runat="server" resourcekey="lblJobListings" AssociatedControlID="ddlJobListing" />
        <asp:DropDownList ID="ddlJobListing" runat="server" />
        <asp:LinkButton ID="btnExportCandidate" runat="server" resourcekey="btnExportCandidate" OnClick="btnExportCandidate_Click" CausesValidation="false" />
    </div>
    <p><asp:Label ID="lblNoteLinks" runat="server" resourcekey="lblNoteLinks" /></p>
    <table class="CandidateTable">
        <thead>
            <tr>
                <th><asp:Label ID="lblHeaderFullName" runat="server" resourcekey="lblHeaderFullName" /></th>
                <th><asp:Label ID="lblHeaderEmail" runat="server" resourcekey="lblHeaderEmail" /></th>
                <th><asp:Label ID="lblHeaderPhone" runat="server" resourcekey="lblHeaderPhone" /></th>
                <th><asp:Label ID="lblHeaderJobNumber" runat="server" resourcekey="lblHeaderJobNumber" /></th>
                <th><asp:Label ID="lblHeaderCreated" runat="server" resourcekey="lblHeaderCreated" /></th>
                <th></th>
                <th></th>
                <th></th>
            </tr>
        </thead>
        <tbody id="candidateRows">
            <asp:Repeater ID="rptCandidateList" runat="server">
                <ItemTemplate>
                    <tr id="candidateRow_<%# Eval("Id") %>">
                        <td><%# HttpUtility.HtmlEncode(Eval("FullName")) %></td>
                        <td><%# Eval("EmailWithLink") %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("Phone")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("JobNumber")) %></td>
                        <td><%# Eval("Created", "{0:d}") %></td>
                        <td><a href="#" id="candidateMessage_<%# Eval("Id") %>"><%# HttpUtility.HtmlEncode(DotNetNuke.Services.Localization.Localization.GetString("lnkMessage.Text", LocalResourceFile)) %></a></td>
                        <td><a href="#" id="candidateFiles_<%# Eval("Id") %>"><%# HttpUtility.HtmlEncode(DotNetNuke.Services.Localization.Localization.GetString("lnkFiles.Text", LocalResourceFile)) %></a></td>
                        <td><%# Eval("DeleteButton") %></td>
                    </tr>
                    <tr id="candidateDetail_<%# Eval("Id") %>" style="display: none">
                        <td colspan="8"></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </tbody>
    </table>
    <p>
        <asp:LinkButton ID="lbCancel" runat="server" resourcekey="lbCancel" OnClick="lbCancel_Click" CausesValidation="false" />
    </p>
    <asp:HiddenField ID="hidCandidateId" runat="server" />
</div>
<script>
    (function () {
        var currentPortalId = <%= CurrentPortalId %>;
        var wantDelete = <%= System.Web.HttpUtility.JavaScriptStringEncode(AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.WantDelete, true) %>;
        var messageText = <%= System.Web.HttpUtility.JavaScriptStringEncode(DotNetNuke.Services.Localization.Localization.GetString("lnkMessage.Text", LocalResourceFile), true) %>;
        var filesText = <%= System.Web.HttpUtility.JavaScriptStringEncode(DotNetNuke.Services.Localization.Localization.GetString("lnkFiles.Text", LocalResourceFile), true) %>;
        var rows = document.getElementById('candidateRows');
        var listings = document.getElementById('<%= ddlJobListing.ClientID %>');
        var selected = document.getElementById('<%= hidCandidateId.ClientID %>');

        function encode(value) {
            var div = document.createElement('div');
            div.textContent = value === null || value === undefined ? '' : String(value);
            return div.innerHTML;
        }

        function formatDate(value) {
            // The service gives dates as "/Date(milliseconds)/".
            var match = /\/Date\((-?\d+)/.exec(value || '');
            return match ? new Date(parseInt(match[1], 10)).toLocaleDateString() : '';
        }

        function addRow(candidate) {
            var row = document.createElement('tr');
            row.id = 'candidateRow_' + candidate.Id;
            row.innerHTML = '<td>' + encode(candidate.FullName) + '</td>' +
                '<td>' + candidate.EmailWithLink + '</td>' +
                '<td>' + encode(candidate.Phone) + '</td>' +
                '<td>' + encode(candidate.JobNumber) + '</td>' +
                '<td>' + encode(formatDate(candidate.Created)) + '</td>' +
                '<td><a href="#" id="candidateMessage_' + candidate.Id + '">' + encode(messageText) + '</a></td>' +
                '<td><a href="#" id="candidateFiles_' + candidate.Id + '">' + encode(filesText) + '</a></td>' +
                '<td>' + candidate.DeleteButton + '</td>';
            rows.appendChild(row);
            var detail = document.createElement('tr');
            detail.id = 'candidateDetail_' + candidate.Id;
            detail.style.display = 'none';
            detail.innerHTML = '<td colspan="8"></td>';
            rows.appendChild(detail);
        }

        function showDetail(candidateId, html) {
            var detail = document.getElementById('candidateDetail_' + candidateId);
            detail.cells[0].innerHTML = html;
            detail.style.display = '';
            selected.value = candidateId;
        }

        listings.onchange = function () {
            RalbeVik.call('CandidateService', 'GetByJobListing', {
                jobListingId: parseInt(listings.value, 10),
                currentPortalId: currentPortalId
            }, function (candidates) {
                rows.innerHTML = '';
                for (var i = 0; i < candidates.length; i++) {
                    addRow(candidates[i]);
                }
            });
        };

        rows.onclick = function (e) {
            var id = e.target.id || '';
            var candidateId;
            if (id.indexOf('candidateMessage_') === 0) {
                candidateId = parseInt(id.substring('candidateMessage_'.length), 10);
                RalbeVik.call('CandidateService', 'GetMessage', { candidateId: candidateId }, function (message) {
                    // The service gives the message encoded, with its line breaks as <br>.
                    showDetail(candidateId, message || '');
                });
                e.preventDefault();
            } else if (id.indexOf('candidateFiles_') === 0) {
                candidateId = parseInt(id.substring('candidateFiles_'.length), 10);
                RalbeVik.call('CandidateService', 'GetFiles', { candidateId: candidateId, currentPortalId: currentPortalId }, function (files) {
                    showDetail(candidateId, files);
                });
                e.preventDefault();
            } else if (id.indexOf('candidateDelete_') === 0) {
                if (!confirm(wantDelete)) {
                    return;
                }
                candidateId = parseInt(id.substring('candidateDelete_'.length), 10);
                RalbeVik.call('CandidateService', 'Delete', { candidateId: candidateId }, function (deleted) {
                    if (deleted) {
                        var row = document.getElementById('candidateRow_' + candidateId);
                        var detail = document.getElementById('candidateDetail_' + candidateId);
                        row.parentNode.removeChild(row);
                        detail.parentNode.removeChild(detail);
                    }
                });
            }
        };
    })();
</script>
