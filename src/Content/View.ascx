<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.View" %>
<div class="RalbeVikView">
    <asp:PlaceHolder ID="MessagePlaceHolder" runat="server" />
    <asp:HiddenField ID="hidListingId" runat="server" />
    <asp:HiddenField ID="hidLanguageCode" runat="server" />
    <h2 class="ListingPosition"><asp:Label ID="lblListingPositionData" runat="server" /></h2>
    <div class="ListingInfo">
        <asp:Label ID="lblShortProfile" runat="server" resourcekey="lblShortProfile" />
        <asp:Label ID="lblListingInfoData" runat="server" />
    </div>
    <table class="ListingData">
        <tr>
            <td><asp:Label ID="lblJobNumber" runat="server" resourcekey="lblJobNumber" /></td>
            <td><asp:Label ID="lblJobNumberData" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblJobCategory" runat="server" resourcekey="lblJobCategory" /></td>
            <td><asp:Label ID="lblJobCategoryData" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblJobType" runat="server" resourcekey="lblJobType" /></td>
            <td><asp:Label ID="lblJobTypeData" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblArea" runat="server" resourcekey="lblArea" /></td>
            <td><asp:Label ID="lblAreaData" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblPublished" runat="server" resourcekey="lblPublished" /></td>
            <td><asp:Label ID="lblPublishedData" runat="server" /></td>
        </tr>
    </table>
    <div id="PrintableVersion" runat="server" class="PrintableVersion">
        <asp:Image ID="imgPrint" runat="server" ImageUrl="/DesktopModules/RalbeVik/Images/Icons/print.png" />
        <asp:LinkButton ID="lbPrintListing" runat="server" resourcekey="lbPrintListing" CausesValidation="false" OnClick="lbPrintListing_Click" />
    </div>
    <div id="ListingViewSocialMedia" runat="server" class="ListingViewSocialMedia">
        <div id="Share" runat="server">
            <asp:Label ID="lblShareOn" runat="server" resourcekey="lblShareOn" />
            <span id="FacebookLink" runat="server"><a href="https://www.facebook.com/sharer/sharer.php?u=<%= Server.UrlEncode(Url) %>" target="_blank">Facebook</a></span>
            <span id="TwitterLink" runat="server"><a href="https://twitter.com/intent/tweet?text=<%= ShareNoteTwitter %>&amp;url=<%= Server.UrlEncode(Url) %>" target="_blank">Twitter</a></span>
            <span id="GooglePlusLink" runat="server"><a href="https://plus.google.com/share?url=<%= Server.UrlEncode(Url) %>" target="_blank">Google+</a></span>
            <span id="linkedIn" runat="server"><a href="https://www.linkedin.com/shareArticle?mini=true&amp;url=<%= Server.UrlEncode(Url) %>&amp;title=<%= Server.UrlEncode(Title) %>&amp;lang=<%= LinkedInLanguageCode %>" target="_blank">LinkedIn</a></span>
        </div>
    </div>
    <ul class="ListingTabLinks">
        <li><a href="#"><asp:Label ID="lblGeneralInfoTab" runat="server" resourcekey="lblGeneralInfoTab" /></a></li>
        <li><a href="#"><asp:Label ID="lblContactTab" runat="server" resourcekey="lblContactTab" /></a></li>
        <li><a href="#"><asp:Label ID="lblFilesTab" runat="server" resourcekey="lblFilesTab" /></a></li>
        <li><a href="#"><asp:Label ID="lblTellAFriendTab" runat="server" resourcekey="lblTellAFriendTab" /></a></li>
    </ul>
    <div class="ListingTab">
        <asp:PlaceHolder ID="phViewListing" runat="server" />
        <asp:Label ID="lblListingGeneralData" runat="server" />
    </div>
    <div class="ListingTab">
        <p><asp:Label ID="lblSendInfo" runat="server" resourcekey="lblSendInfo" /></p>
        <div>
            <asp:Label ID="lblName" runat="server" resourcekey="lblName" AssociatedControlID="txtName" />
            <asp:TextBox ID="txtName" runat="server" />
            <asp:RequiredFieldValidator ID="valRequiredName" runat="server" resourcekey="valRequiredName" ControlToValidate="txtName" ValidationGroup="RalbeVikApply" Display="Dynamic" />
        </div>
        <div>
            <asp:Label ID="lblEmail" runat="server" resourcekey="lblEmail" AssociatedControlID="txtEmail" />
            <asp:TextBox ID="txtEmail" runat="server" />
            <asp:RequiredFieldValidator ID="valRequiredEmail" runat="server" resourcekey="valRequiredEmail" ControlToValidate="txtEmail" ValidationGroup="RalbeVikApply" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="valRegularExpressionEmail" runat="server" resourcekey="valRegularExpressionEmail" ControlToValidate="txtEmail" ValidationGroup="RalbeVikApply" Display="Dynamic"
                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
        </div>
        <div>
            <asp:Label ID="lblPhone" runat="server" resourcekey="lblPhone" AssociatedControlID="txtPhone" />
            <asp:TextBox ID="txtPhone" runat="server" />
        </div>
        <div id="FileUpload" runat="server">
            <asp:Label ID="lblAttachFiles" runat="server" resourcekey="lblAttachFiles" />
            <input type="file" class="ApplyFiles" multiple="multiple" />
            <asp:ListBox ID="lbFiles" runat="server" Rows="4" />
        </div>
        <div>
            <asp:Label ID="lblMessage" runat="server" resourcekey="lblMessage" AssociatedControlID="txtMessage" />
            <asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="8" Columns="60" />
        </div>
        <asp:LinkButton ID="btnSend" runat="server" resourcekey="btnSend" CausesValidation="false" OnClientClick="return RalbeVikView.apply();" />
    </div>
    <div class="ListingTab">
        <p><asp:Label ID="lblFurtherInfo" runat="server" resourcekey="lblFurtherInfo" /></p>
        <asp:Repeater ID="rptFiles" runat="server">
            <HeaderTemplate><ul class="ListingFiles"></HeaderTemplate>
            <ItemTemplate>
                <li><%# Eval("FileTypeImage") %> <%# Eval("FileNameWithLink") %></li>
            </ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
    </div>
    <div class="ListingTab">
        <p><asp:Label ID="lblTellAFriendInfo" runat="server" resourcekey="lblTellAFriendInfo" /></p>
        <div>
            <asp:Label ID="lblYourName" runat="server" resourcekey="lblYourName" AssociatedControlID="txtYourName" />
            <asp:TextBox ID="txtYourName" runat="server" />
            <asp:RequiredFieldValidator ID="valRequiredYourName" runat="server" resourcekey="valRequiredYourName" ControlToValidate="txtYourName" ValidationGroup="RalbeVikTellAFriend" Display="Dynamic" />
        </div>
        <div>
            <asp:Label ID="lblFriendEmail" runat="server" resourcekey="lblFriendEmail" AssociatedControlID="txtFriendEmail" />
            <asp:TextBox ID="txtFriendEmail" runat="server" />
            <asp:RequiredFieldValidator ID="valRequiredFriendEmail" runat="server" resourcekey="valRequiredFriendEmail" ControlToValidate="txtFriendEmail" ValidationGroup="RalbeVikTellAFriend" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="valRegularExpressionFriendEmail" runat="server" resourcekey="valRegularExpressionFriendEmail" ControlToValidate="txtFriendEmail" ValidationGroup="RalbeVikTellAFriend" Display="Dynamic"
                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
        </div>
        <div>
            <asp:Label ID="lblMessageToFriend" runat="server" resourcekey="lblMessageToFriend" AssociatedControlID="txtMessageToFriend" />
            <asp:TextBox ID="txtMessageToFriend" runat="server" TextMode="MultiLine" Rows="8" Columns="60" />
        </div>
        <asp:LinkButton ID="btnSendToFriend" runat="server" resourcekey="btnSendToFriend" CausesValidation="false" OnClientClick="return RalbeVikView.tellAFriend();" />
    </div>
    <div id="Comment" runat="server" visible="false" class="ListingComment">
        <asp:Label ID="lblCommentHeader" runat="server" resourcekey="lblCommentHeader" />
        <asp:ImageButton ID="btnEdit" runat="server" resourcekey="btnEdit" CausesValidation="false" ImageUrl="/DesktopModules/RalbeVik/Images/Icons/edit.png" />
        <div><asp:Label ID="lblComment" runat="server" /></div>
    </div>
    <p><asp:LinkButton ID="btnBack" runat="server" resourcekey="btnBack" CausesValidation="false" OnClientClick="history.back(); return false;" /></p>
</div>
<style>
    .RalbeVikView .ListingTabLinks { list-style: none; padding: 0; }
    .RalbeVikView .ListingTabLinks li { display: inline; margin-right: 1em; }
    .RalbeVikView .ListingTabLinks a.Selected { font-weight: bold; }
    .RalbeVikView .ListingTabLinks a.Disabled { color: #999; cursor: default; }
    .RalbeVikView .ListingTab label { display: inline-block; min-width: 8em; }
</style>
<asp:PlaceHolder runat="server">
<script>
    var RalbeVikView = (function () {
        var emailPattern = /^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$/;
        var root = document.getElementById('<%= hidListingId.ClientID %>').parentNode;
        var languageCode = '<%= HttpUtility.JavaScriptStringEncode(Language ?? "") %>';
        var currentPortalId = <%= CurrentPortalId %>;
        var disabledTab = parseInt('<%= DisabledTabIndex %>', 10);
        var sending = false;

        function field(id) {
            return document.getElementById(id);
        }

        // Tabs: plain sections, one shown at a time; the disabled one (DisabledTabIndex) can't be opened.
        var links = root.querySelectorAll('.ListingTabLinks a');
        var tabs = root.querySelectorAll('.ListingTab');

        function showTab(index) {
            for (var i = 0; i < tabs.length; i++) {
                tabs[i].style.display = i === index ? '' : 'none';
                if (i !== disabledTab) {
                    links[i].className = i === index ? 'Selected' : '';
                }
            }
        }

        for (var i = 0; i < links.length; i++) {
            links[i].onclick = (function (index) {
                return function () {
                    if (index !== disabledTab) {
                        showTab(index);
                    }
                    return false;
                };
            })(i);
            if (i === disabledTab) {
                links[i].className = 'Disabled';
            }
        }
        showTab(0);

        // The group's validators (ASP.NET's script when it is there, else the same rules here).
        function validate(group, rules) {
            if (typeof Page_ClientValidate === 'function') {
                return Page_ClientValidate(group);
            }
            var valid = true;
            for (var i = 0; i < rules.length; i++) {
                var validator = field(rules[i][0]);
                var value = field(rules[i][1]).value;
                var ok = rules[i][2] === 'required' ? value.replace(/^\s+|\s+$/g, '') !== '' : (value === '' || emailPattern.test(value));
                if (validator) {
                    validator.style.display = ok ? 'none' : 'inline';
                    validator.style.visibility = ok ? 'hidden' : 'visible';
                }
                valid = valid && ok;
            }
            return valid;
        }

        // Apply: upload the chosen files, list them, then send the message with their ids.
        function apply() {
            if (sending || !validate('RalbeVikApply', [
                    ['<%= valRequiredName.ClientID %>', '<%= txtName.ClientID %>', 'required'],
                    ['<%= valRequiredEmail.ClientID %>', '<%= txtEmail.ClientID %>', 'required'],
                    ['<%= valRegularExpressionEmail.ClientID %>', '<%= txtEmail.ClientID %>', 'email']])) {
                return false;
            }
            sending = true;
            var fileInput = root.querySelector('.ApplyFiles');
            var list = field('<%= lbFiles.ClientID %>');
            var chosen = fileInput ? Array.prototype.slice.call(fileInput.files) : [];

            function next() {
                if (chosen.length > 0) {
                    RalbeVik.upload(chosen.shift(), function (uploaded) {
                        list.options.add(new Option(uploaded.FileName, uploaded.FileId));
                        next();
                    });
                    return;
                }
                if (fileInput) {
                    fileInput.value = '';
                }
                var files = '';
                if (list) {
                    for (var i = 0; i < list.options.length; i++) {
                        files += list.options[i].value + '|';
                    }
                }
                RalbeVik.call('EmailService', 'SendListingMessage', {
                    listingId: parseInt(field('<%= hidListingId.ClientID %>').value, 10),
                    name: RalbeVik.text(field('<%= txtName.ClientID %>').value),
                    emailAddress: field('<%= txtEmail.ClientID %>').value,
                    phone: field('<%= txtPhone.ClientID %>').value,
                    message: RalbeVik.text(field('<%= txtMessage.ClientID %>').value),
                    languageCode: languageCode,
                    files: files,
                    currentPortalId: currentPortalId
                }, function (sent) {
                    sending = false;
                    if (sent === true) {
                        if (list) {
                            list.options.length = 0;
                        }
                        RalbeVik.showSuccess();
                    }
                });
            }
            next();
            return false;
        }

        // Tell a friend: your name, the friend's address and the prefilled message.
        function tellAFriend() {
            if (sending || !validate('RalbeVikTellAFriend', [
                    ['<%= valRequiredYourName.ClientID %>', '<%= txtYourName.ClientID %>', 'required'],
                    ['<%= valRequiredFriendEmail.ClientID %>', '<%= txtFriendEmail.ClientID %>', 'required'],
                    ['<%= valRegularExpressionFriendEmail.ClientID %>', '<%= txtFriendEmail.ClientID %>', 'email']])) {
                return false;
            }
            sending = true;
            RalbeVik.call('EmailService', 'SendMessageToFriend', {
                name: field('<%= txtYourName.ClientID %>').value,
                emailAddress: field('<%= txtFriendEmail.ClientID %>').value,
                message: RalbeVik.text(field('<%= txtMessageToFriend.ClientID %>').value),
                languageCode: languageCode
            }, function (sent) {
                sending = false;
                if (sent === true) {
                    RalbeVik.showSuccess();
                }
            });
            return false;
        }

        return { apply: apply, tellAFriend: tellAFriend };
    })();
</script>
</asp:PlaceHolder>
