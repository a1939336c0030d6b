<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.ListListings" %>
<div class="ListListings">
    <div id="CountryLanguage" runat="server" class="CountryLanguage">
        <asp:Label ID="lblCountryLanguage" runat="server" resourcekey="lblCountryLanguage" AssociatedControlID="ddlCountryLanguage" />
        <asp:DropDownList ID="ddlCountryLanguage" runat="server" />
        <asp:LinkButton ID="btnNew" runat="server" resourcekey="btnNew" CausesValidation="false" />
    </div>
    <table id="listingList" class="ListingList">
        <thead>
            <tr>
                <th><asp:Label ID="lblHeaderNumber" runat="server" resourcekey="lblHeaderNumber" /></th>
                <th><asp:Label ID="lblHeaderPosition" runat="server" resourcekey="lblHeaderPosition" /></th>
                <th><asp:Label ID="lblHeaderActive" runat="server" resourcekey="lblHeaderActive" /></th>
                <th><asp:Label ID="lblHeaderPublished" runat="server" resourcekey="lblHeaderPublished" /></th>
                <th><asp:Label ID="lblHeaderExpiration" runat="server" resourcekey="lblHeaderExpiration" /></th>
                <th></th>
                <th></th>
                <th></th>
            </tr>
        </thead>
        <tbody id="listingRows">
            <asp:Repeater ID="rptListingList" runat="server">
                <ItemTemplate>
                    <tr id="listingRow_<%# Eval("Id") %>">
                        <td><%# HttpUtility.HtmlEncode(Eval("JobListingNumber")) %></td>
                        <td><%# Eval("PositionLink") %></td>
                        <td><%# Eval("Active") %></td>
                        <td><%# Eval("DatePostedFormatted") %></td>
                        <td><%# Eval("ExpirationDateFormatted") %></td>
                        <td><%# Eval("EditButton") %></td>
                        <td><%# Eval("CopyButton") %></td>
                        <td><img id="jobListingDelete_<%# Eval("Id") %>" src="/DesktopModules/RalbeVik/Images/Icons/delete.png" title="<%# HttpUtility.HtmlAttributeEncode(DotNetNuke.Services.Localization.Localization.GetString("Delete.Text", AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.ResourceFile)) %>" alt="<%# HttpUtility.HtmlAttributeEncode(DotNetNuke.Services.Localization.Localization.GetString("Delete.Text", AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.ResourceFile)) %>" /></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </tbody>
    </table>
    <p>
        <asp:LinkButton ID="btnBack" runat="server" resourcekey="btnBack" OnClick="btnBack_Click" CausesValidation="false" />
    </p>
</div>
<script>
    (function () {
        var moduleId = <%= System.Web.HttpUtility.JavaScriptStringEncode(CurrentModuleId ?? "0", true) %>;
        var tabName = <%= System.Web.HttpUtility.JavaScriptStringEncode(CurrentTabName ?? "", true) %>;
        var language = <%= System.Web.HttpUtility.JavaScriptStringEncode(Language ?? "", true) %>;
        var currentPortalId = <%= CurrentPortalId %>;
        var wantDelete = <%= System.Web.HttpUtility.JavaScriptStringEncode(AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.WantDelete, true) %>;
        var deleteText = <%= System.Web.HttpUtility.JavaScriptStringEncode(DotNetNuke.Services.Localization.Localization.GetString("Delete.Text", AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.ResourceFile), true) %>;
        var rows = document.getElementById('listingRows');
        var languages = document.getElementById('<%= ddlCountryLanguage.ClientID %>');

        function encode(value) {
            var div = document.createElement('div');
            div.textContent = value === null || value === undefined ? '' : String(value);
            return div.innerHTML;
        }

        function rowHtml(listing) {
            return '<td>' + encode(listing.JobListingNumber) + '</td>' +
                '<td>' + (listing.PositionLink || '') + '</td>' +
                '<td>' + encode(listing.Active) + '</td>' +
                '<td>' + encode(listing.DatePostedFormatted) + '</td>' +
                '<td>' + encode(listing.ExpirationDateFormatted) + '</td>' +
                '<td>' + (listing.EditButton || '') + '</td>' +
                '<td>' + (listing.CopyButton || '') + '</td>' +
                '<td><img id="jobListingDelete_' + listing.Id + '" src="/DesktopModules/RalbeVik/Images/Icons/delete.png" title="' +
                encode(deleteText) + '" alt="' + encode(deleteText) + '" /></td>';
        }

        function addRow(listing) {
            var row = document.createElement('tr');
            row.id = 'listingRow_' + listing.Id;
            row.innerHTML = rowHtml(listing);
            rows.appendChild(row);
        }

        languages.onchange = function () {
            RalbeVik.call('JobListingService', 'GetListingsToEdit', {
                moduleId: parseInt(moduleId, 10),
                tabName: tabName,
                languageCode: languages.value,
                currentPortalId: currentPortalId
            }, function (listings) {
                rows.innerHTML = '';
                for (var i = 0; i < listings.length; i++) {
                    addRow(listings[i]);
                }
            });
        };

        rows.onclick = function (e) {
            var id = e.target.id || '';
            if (id.indexOf('jobListingCopy_') === 0) {
                RalbeVik.call('JobListingService', 'CopyListing', {
                    jobListingId: parseInt(id.substring('jobListingCopy_'.length), 10),
                    language: language,
                    tabName: tabName,
                    moduleId: parseInt(moduleId, 10),
                    currentPortalId: currentPortalId
                }, function (listing) {
                    if (listing) {
                        addRow(listing);
                    }
                });
            } else if (id.indexOf('jobListingDelete_') === 0) {
                if (!confirm(wantDelete)) {
                    return;
                }
                var listingId = parseInt(id.substring('jobListingDelete_'.length), 10);
                RalbeVik.call('JobListingService', 'Delete', { listingId: listingId }, function () {
                    var row = document.getElementById('listingRow_' + listingId);
                    if (row) {
                        row.parentNode.removeChild(row);
                    }
                });
            }
        };
    })();
</script>
