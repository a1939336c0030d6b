<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.EditListing" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/texteditor.ascx" %>
<div class="EditListing">
    <asp:PlaceHolder ID="MessagePlaceHolder" runat="server" />
    <fieldset>
        <div class="dnnFormItem">
            <dnn:Label ID="lblListingPosition" runat="server" ResourceKey="lblListingPosition" ControlName="txtListingPosition" Suffix=":" />
            <asp:TextBox ID="txtListingPosition" runat="server" />
            <asp:RequiredFieldValidator ID="valRequiredListingPosition" runat="server" resourcekey="valRequiredListingPosition" ControlToValidate="txtListingPosition" Display="Dynamic" ErrorMessage="Required" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblShortInfo" runat="server" ResourceKey="lblShortInfo" ControlName="txtShortInfo" Suffix=":" />
            <asp:TextBox ID="txtShortInfo" runat="server" TextMode="MultiLine" Rows="3" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblJobListingNumber" runat="server" ResourceKey="lblJobListingNumber" ControlName="txtJobListingNumber" Suffix=":" />
            <asp:TextBox ID="txtJobListingNumber" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblJobCategory" runat="server" ResourceKey="lblJobCategory" ControlName="ddlJobCategory" Suffix=":" />
            <asp:DropDownList ID="ddlJobCategory" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblJobType" runat="server" ResourceKey="lblJobType" ControlName="ddlJobType" Suffix=":" />
            <asp:DropDownList ID="ddlJobType" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblAreaCode" runat="server" ResourceKey="lblAreaCode" ControlName="ddlAreaCode" Suffix=":" />
            <asp:DropDownList ID="ddlAreaCode" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblUseInRotator" runat="server" ResourceKey="lblUseInRotator" ControlName="chkUseInRotator" Suffix=":" />
            <asp:CheckBox ID="chkUseInRotator" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblActive" runat="server" ResourceKey="lblActive" ControlName="chkActive" Suffix=":" />
            <asp:CheckBox ID="chkActive" runat="server" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblPublished" runat="server" resourcekey="lblPublished" AssociatedControlID="txtPublished" />
            <asp:TextBox ID="txtPublished" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblExpirationDate" runat="server" ResourceKey="lblExpirationDate" ControlName="txtExpirationDate" Suffix=":" />
            <asp:TextBox ID="txtExpirationDate" runat="server" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblComment" runat="server" resourcekey="lblComment" />
            <dnn:TextEditor ID="txtComment" runat="server" />
        </div>
    </fieldset>
    <asp:PlaceHolder ID="phEditListing" runat="server" />
    <div id="JobListingFiles" runat="server" class="JobListingFiles">
        <h3><asp:Label ID="lblJobListingFiles" runat="server" resourcekey="lblJobListingFiles" /></h3>
        <div class="dnnFormItem">
            <asp:Label ID="lblUpload" runat="server" resourcekey="lblUpload" />
            <input type="file" id="listingFileUpload" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblFileDisplayName" runat="server" resourcekey="lblFileDisplayName" AssociatedControlID="txtListingFileName" />
            <asp:TextBox ID="txtListingFileName" runat="server" />
            <asp:LinkButton ID="btnAddFile" runat="server" resourcekey="btnAddFile" CausesValidation="false" OnClientClick="return false;" />
        </div>
        <table class="ListingFiles">
            <tbody id="listingFileRows">
                <asp:Repeater ID="rptFiles" runat="server">
                    <ItemTemplate>
                        <tr id="listingFileRow_<%# Eval("Id") %>">
                            <td><%# Eval("FileTypeImage") %></td>
                            <td><%# Eval("FileNameWithLink") %></td>
                            <td><%# Eval("DeleteButton") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </tbody>
        </table>
    </div>
    <p class="dnnActions">
        <asp:LinkButton ID="btnSave" runat="server" resourcekey="btnSave" OnClick="btnSave_Click" />
        <asp:LinkButton ID="btnDelete" runat="server" resourcekey="btnDelete" CausesValidation="false" OnClientClick="return false;" />
        <asp:LinkButton ID="btnCancel" runat="server" resourcekey="btnCancel" CausesValidation="false" />
    </p>
    <asp:HiddenField ID="hidListingId" runat="server" />
    <asp:HiddenField ID="hidListingFileId" runat="server" />
</div>
<script>
    (function () {
        var currentPortalId = <%= CurrentPortalId %>;
        var language = <%= System.Web.HttpUtility.JavaScriptStringEncode(Language ?? "", true) %>;
        var usePopUp = <%= UsePopUp %>;
        var wantDelete = <%= System.Web.HttpUtility.JavaScriptStringEncode(AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.WantDelete, true) %>;
        var listUrl = <%= System.Web.HttpUtility.JavaScriptStringEncode(DotNetNuke.Common.Globals.NavigateURL(TabId, "ListListings", "mid=" + ModuleId), true) %>;
        var listingId = document.getElementById('<%= hidListingId.ClientID %>');
        var listingFileId = document.getElementById('<%= hidListingFileId.ClientID %>');
        var btnCancel = document.getElementById('<%= btnCancel.ClientID %>');
        var btnDelete = document.getElementById('<%= btnDelete.ClientID %>');
        var btnAddFile = document.getElementById('<%= btnAddFile.ClientID %>');
        var fileName = document.getElementById('<%= txtListingFileName.ClientID %>');
        var fileInput = document.getElementById('listingFileUpload');
        var fileRows = document.getElementById('listingFileRows');

        if (usePopUp === 1 && btnCancel) {
            btnCancel.onclick = function () {
                window.close();
                return false;
            };
        }

        if (btnDelete) {
            btnDelete.onclick = function () {
                if (confirm(wantDelete)) {
                    RalbeVik.call('JobListingService', 'Delete', { listingId: parseInt(listingId.value, 10) }, function () {
                        window.location = listUrl;
                    });
                }
                return false;
            };
        }

        // An uploaded file not (yet) attached to the listing.
        function deleteTempFile() {
            if (listingFileId && listingFileId.value) {
                RalbeVik.call('ListingFileService', 'DeleteTempFile', { fileId: parseInt(listingFileId.value, 10) });
                listingFileId.value = '';
            }
        }

        if (fileInput) {
            fileInput.onchange = function () {
                deleteTempFile();
                if (!fileInput.files.length) {
                    return;
                }
                RalbeVik.upload(fileInput.files[0], function (result) {
                    listingFileId.value = result.FileId;
                    if (!fileName.value) {
                        fileName.value = result.FileName;
                    }
                });
            };

            btnAddFile.onclick = function () {
                if (!listingFileId.value) {
                    return false;
                }
                RalbeVik.call('ListingFileService', 'Save', {
                    jobListingId: parseInt(listingId.value, 10),
                    fileId: parseInt(listingFileId.value, 10),
                    fileName: RalbeVik.text(fileName.value),
                    languageCode: language,
                    currentPortalId: currentPortalId
                }, function (file) {
                    if (!file) {
                        return;
                    }
                    listingFileId.value = '';
                    fileInput.value = '';
                    fileName.value = '';
                    var row = document.createElement('tr');
                    row.id = 'listingFileRow_' + file.Id;
                    row.innerHTML = '<td>' + file.FileTypeImage + '</td><td>' + file.FileNameWithLink + '</td><td>' + file.DeleteButton + '</td>';
                    fileRows.appendChild(row);
                });
                return false;
            };

            fileRows.onclick = function (e) {
                var id = e.target.id || '';
                if (id.indexOf('listingFileDelete_') !== 0 || !confirm(wantDelete)) {
                    return;
                }
                var fileId = parseInt(id.substring('listingFileDelete_'.length), 10);
                RalbeVik.call('ListingFileService', 'Delete', { listingFileId: fileId }, function () {
                    var row = document.getElementById('listingFileRow_' + fileId);
                    if (row) {
                        row.parentNode.removeChild(row);
                    }
                });
            };

            window.addEventListener('pagehide', function () {
                if (listingFileId.value) {
                    var data = JSON.stringify({ fileId: parseInt(listingFileId.value, 10) });
                    navigator.sendBeacon('/DesktopModules/RalbeVik/Ajax/ListingFileService.asmx/DeleteTempFile',
                        new Blob([data], { type: 'application/json; charset=utf-8' }));
                    listingFileId.value = '';
                }
            });
        }
    })();
</script>
