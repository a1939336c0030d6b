<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.ListingSetting" %>
<div class="RalbeVikListingSetting dnnForm">
    <asp:PlaceHolder ID="MessagePlaceHolder" runat="server" />
    <asp:Label ID="lblError" runat="server" CssClass="dnnFormMessage dnnFormError" style="display: none" />
    <ul class="ListingSettingTabs">
        <li><a href="#rvLanguageTab" onclick="return RalbeVikListingSetting.showTab('rvLanguageTab');"><asp:Label ID="lblLanguageTab" runat="server" resourcekey="lblLanguageTab" /></a></li>
        <li><a href="#rvListingCategoryTab" onclick="return RalbeVikListingSetting.showTab('rvListingCategoryTab');"><asp:Label ID="lblListingCategoryTab" runat="server" resourcekey="lblListingCategoryTab" /></a></li>
        <li><a href="#rvJobTypeTab" onclick="return RalbeVikListingSetting.showTab('rvJobTypeTab');"><asp:Label ID="lblJobTypeTab" runat="server" resourcekey="lblJobTypeTab" /></a></li>
        <li><a href="#rvJobCategoryTab" onclick="return RalbeVikListingSetting.showTab('rvJobCategoryTab');"><asp:Label ID="lblJobCategoryTab" runat="server" resourcekey="lblJobCategoryTab" /></a></li>
        <li><a href="#rvAreaCodeTab" onclick="return RalbeVikListingSetting.showTab('rvAreaCodeTab');"><asp:Label ID="lblAreaCodeTab" runat="server" resourcekey="lblAreaCodeTab" /></a></li>
        <li><a href="#rvGeneralInfoTab" onclick="return RalbeVikListingSetting.showTab('rvGeneralInfoTab');"><asp:Label ID="lblGeneralInfoTab" runat="server" resourcekey="lblGeneralInfoTab" /></a></li>
    </ul>

    <div id="rvLanguageTab" class="ListingSettingTab">
        <div class="dnnFormItem">
            <asp:Label ID="lblLanguageName" runat="server" resourcekey="lblLanguageName" AssociatedControlID="txtLanguageName" />
            <asp:TextBox ID="txtLanguageName" runat="server" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblLanguageCountry" runat="server" resourcekey="lblLanguageCountry" AssociatedControlID="ddlLanguage" />
            <asp:DropDownList ID="ddlLanguage" runat="server" />
        </div>
        <p class="dnnActions">
            <asp:LinkButton ID="btnAddLanguage" runat="server" resourcekey="btnAddLanguage" OnClientClick="RalbeVikListingSetting.save('language', false); return false;" />
            <asp:LinkButton ID="btnUpdateLanguage" runat="server" resourcekey="btnUpdateLanguage" OnClientClick="RalbeVikListingSetting.save('language', true); return false;" />
            <asp:LinkButton ID="btnDeleteLanguage" runat="server" resourcekey="btnDeleteLanguage" OnClientClick="RalbeVikListingSetting.remove('language'); return false;" />
        </p>
        <table class="ListingSettingList">
            <tbody id="rvLanguageList">
                <asp:Repeater ID="rptLanguageList" runat="server">
                    <ItemTemplate>
                        <tr id="languageRow_<%# Eval("Id") %>" data-value="<%# Server.HtmlEncode(Eval("LanguageName", "{0}")) %>" data-key="<%# Server.HtmlEncode(Eval("LocalizationValue", "{0}")) %>">
                            <td><%# Server.HtmlEncode(Eval("LanguageName", "{0}")) %></td>
                            <td><%# Server.HtmlEncode(Eval("LocalizationValue", "{0}")) %></td>
                            <td><%# Eval("EditButton") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </tbody>
        </table>
        <asp:Label ID="lblLanguageNote" runat="server" resourcekey="lblLanguageNote" CssClass="dnnFormHelp" />
    </div>

    <div id="rvListingCategoryTab" class="ListingSettingTab" style="display: none">
        <div class="dnnFormItem">
            <asp:Label ID="lblCategory" runat="server" resourcekey="lblCategory" AssociatedControlID="txtCategory" />
            <asp:TextBox ID="txtCategory" runat="server" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblListingCategoryLanguage" runat="server" resourcekey="lblListingCategoryLanguage" AssociatedControlID="ddlListingCategoryLanguage" />
            <asp:DropDownList ID="ddlListingCategoryLanguage" runat="server" CssClass="LanguageList" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblListingCategorySortOrder" runat="server" resourcekey="lblListingCategorySortOrder" AssociatedControlID="txtListingCategorySortOrder" />
            <asp:TextBox ID="txtListingCategorySortOrder" runat="server" />
        </div>
        <p class="dnnActions">
            <asp:LinkButton ID="btnAddListingCategory" runat="server" resourcekey="btnAddListingCategory" OnClientClick="RalbeVikListingSetting.save('listingCategory', false); return false;" />
            <asp:LinkButton ID="btnUpdateListingCategory" runat="server" resourcekey="btnUpdateListingCategory" OnClientClick="RalbeVikListingSetting.save('listingCategory', true); return false;" />
            <asp:LinkButton ID="btnDeleteListingCategory" runat="server" resourcekey="btnDeleteListingCategory" OnClientClick="RalbeVikListingSetting.remove('listingCategory'); return false;" />
        </p>
        <table class="ListingSettingList">
            <tbody id="rvListingCategoryList">
                <asp:Repeater ID="rptListingCategoryList" runat="server">
                    <ItemTemplate>
                        <tr id="listingCategoryRow_<%# Eval("Id") %>" data-value="<%# Server.HtmlEncode(Eval("Category", "{0}")) %>" data-key="<%# Server.HtmlEncode(Eval("LocalizationValue", "{0}")) %>" data-sort="<%# Eval("SortOrderId") %>">
                            <td><%# Server.HtmlEncode(Eval("Category", "{0}")) %></td>
                            <td><%# Server.HtmlEncode(Eval("Language", "{0}")) %></td>
                            <td><%# Eval("SortOrderId") %></td>
                            <td><%# Eval("EditButton") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </tbody>
        </table>
    </div>

    <div id="rvJobTypeTab" class="ListingSettingTab" style="display: none">
        <div class="dnnFormItem">
            <asp:Label ID="lblJobType" runat="server" resourcekey="lblJobType" AssociatedControlID="txtJobType" />
            <asp:TextBox ID="txtJobType" runat="server" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblJobTypeLanguage" runat="server" resourcekey="lblJobTypeLanguage" AssociatedControlID="ddlJobTypeLanguage" />
            <asp:DropDownList ID="ddlJobTypeLanguage" runat="server" CssClass="LanguageList" />
        </div>
        <p class="dnnActions">
            <asp:LinkButton ID="btnAddJobType" runat="server" resourcekey="btnAddJobType" OnClientClick="RalbeVikListingSetting.save('jobType', false); return false;" />
            <asp:LinkButton ID="btnUpdateJobType" runat="server" resourcekey="btnUpdateJobType" OnClientClick="RalbeVikListingSetting.save('jobType', true); return false;" />
            <asp:LinkButton ID="btnDeleteJobType" runat="server" resourcekey="btnDeleteJobType" OnClientClick="RalbeVikListingSetting.remove('jobType'); return false;" />
        </p>
        <table class="ListingSettingList">
            <tbody id="rvJobTypeList">
                <asp:Repeater ID="rptJobTypeList" runat="server">
                    <ItemTemplate>
                        <tr id="jobTypeRow_<%# Eval("Id") %>" data-value="<%# Server.HtmlEncode(Eval("JobTypeValue", "{0}")) %>" data-key="<%# Server.HtmlEncode(Eval("LocalizationValue", "{0}")) %>">
                            <td><%# Server.HtmlEncode(Eval("JobTypeValue", "{0}")) %></td>
                            <td><%# Server.HtmlEncode(Eval("Language", "{0}")) %></td>
                            <td><%# Eval("EditButton") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </tbody>
        </table>
    </div>

    <div id="rvJobCategoryTab" class="ListingSettingTab" style="display: none">
        <div class="dnnFormItem">
            <asp:Label ID="lblJobCategory" runat="server" resourcekey="lblJobCategory" AssociatedControlID="txtJobCategory" />
            <asp:TextBox ID="txtJobCategory" runat="server" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblJobCategoryLanguage" runat="server" resourcekey="lblJobCategoryLanguage" AssociatedControlID="ddlJobCategoryLanguage" />
            <asp:DropDownList ID="ddlJobCategoryLanguage" runat="server" CssClass="LanguageList" />
        </div>
        <p class="dnnActions">
            <asp:LinkButton ID="btnAddJobCategory" runat="server" resourcekey="btnAddJobCategory" OnClientClick="RalbeVikListingSetting.save('jobCategory', false); return false;" />
            <asp:LinkButton ID="btnUpdateJobCategory" runat="server" resourcekey="btnUpdateJobCategory" OnClientClick="RalbeVikListingSetting.save('jobCategory', true); return false;" />
            <asp:LinkButton ID="btnDeleteJobCategory" runat="server" resourcekey="btnDeleteJobCategory" OnClientClick="RalbeVikListingSetting.remove('jobCategory'); return false;" />
        </p>
        <table class="ListingSettingList">
            <tbody id="rvJobCategoryList">
                <asp:Repeater ID="rptJobCategoryList" runat="server">
                    <ItemTemplate>
                        <tr id="jobCategoryRow_<%# Eval("Id") %>" data-value="<%# Server.HtmlEncode(Eval("Category", "{0}")) %>" data-key="<%# Server.HtmlEncode(Eval("LocalizationValue", "{0}")) %>">
                            <td><%# Server.HtmlEncode(Eval("Category", "{0}")) %></td>
                            <td><%# Server.HtmlEncode(Eval("Language", "{0}")) %></td>
                            <td><%# Eval("EditButton") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </tbody>
        </table>
    </div>

    <div id="rvAreaCodeTab" class="ListingSettingTab" style="display: none">
        <div class="dnnFormItem">
            <asp:Label ID="lblAreaCode" runat="server" resourcekey="lblAreaCode" AssociatedControlID="txtAreaCode" />
            <asp:TextBox ID="txtAreaCode" runat="server" />
        </div>
        <div class="dnnFormItem">
            <asp:Label ID="lblAreaCodeLanguage" runat="server" resourcekey="lblAreaCodeLanguage" AssociatedControlID="ddlAreaCodeLanguage" />
            <asp:DropDownList ID="ddlAreaCodeLanguage" runat="server" CssClass="LanguageList" />
        </div>
        <p class="dnnActions">
            <asp:LinkButton ID="btnAddAreaCode" runat="server" resourcekey="btnAddAreaCode" OnClientClick="RalbeVikListingSetting.save('areaCode', false); return false;" />
            <asp:LinkButton ID="btnUpdateAreaCode" runat="server" resourcekey="btnUpdateAreaCode" OnClientClick="RalbeVikListingSetting.save('areaCode', true); return false;" />
            <asp:LinkButton ID="btnDeleteAreaCode" runat="server" resourcekey="btnDeleteAreaCode" OnClientClick="RalbeVikListingSetting.remove('areaCode'); return false;" />
        </p>
        <table class="ListingSettingList">
            <tbody id="rvAreaCodeList">
                <asp:Repeater ID="rptAreaCodeList" runat="server">
                    <ItemTemplate>
                        <tr id="areaCodeRow_<%# Eval("Id") %>" data-value="<%# Server.HtmlEncode(Eval("AreaCodeValue", "{0}")) %>" data-key="<%# Server.HtmlEncode(Eval("LocalizationValue", "{0}")) %>">
                            <td><%# Server.HtmlEncode(Eval("AreaCodeValue", "{0}")) %></td>
                            <td><%# Server.HtmlEncode(Eval("Language", "{0}")) %></td>
                            <td><%# Eval("EditButton") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </tbody>
        </table>
    </div>

    <div id="rvGeneralInfoTab" class="ListingSettingTab" style="display: none">
        <div class="dnnFormItem">
            <asp:Label ID="lblListingGeneralLanguage" runat="server" resourcekey="lblListingGeneralLanguage" AssociatedControlID="ddlListingGeneralLanguage" />
            <asp:DropDownList ID="ddlListingGeneralLanguage" runat="server" CssClass="LanguageList" onchange="RalbeVikListingSetting.loadGeneral();" />
        </div>
        <div class="dnnFormItem">
            <textarea id="rvGeneralInfo" rows="10" cols="80"></textarea>
            <asp:HiddenField ID="hidGeneralInfo" runat="server" />
        </div>
        <p class="dnnActions">
            <asp:LinkButton ID="btnSaveListingGeneral" runat="server" resourcekey="btnSaveListingGeneral" OnClientClick="RalbeVikListingSetting.saveGeneral(); return false;" />
        </p>
    </div>

    <asp:HiddenField ID="hidLanguageId" runat="server" Value="0" />
    <asp:HiddenField ID="hidListingCategoryId" runat="server" Value="0" />
    <asp:HiddenField ID="hidJobTypeId" runat="server" Value="0" />
    <asp:HiddenField ID="hidJobCategoryId" runat="server" Value="0" />
    <asp:HiddenField ID="hidAreaCodeId" runat="server" Value="0" />
    <p class="dnnActions">
        <asp:LinkButton ID="lbCancel" runat="server" CssClass="dnnSecondaryAction" resourcekey="lbCancel" OnClick="lbCancel_Click" CausesValidation="false" />
    </p>
</div>
<script>
    var RalbeVikListingSetting = (function () {
        var portalId = <%= CurrentPortalId %>;
        var languageCode = '<%= Language %>';
        var cantDelete = '<%= HttpUtility.JavaScriptStringEncode(AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.CantDelete) %>';
        var errorId = '<%= lblError.ClientID %>';
        var generalLanguageId = '<%= ddlListingGeneralLanguage.ClientID %>';
        var generalInfoId = '<%= hidGeneralInfo.ClientID %>';

        // One entry per list: its service, the service's parameter names, the form's fields and the row's cells.
        var lists = {
            language: {
                service: 'LanguageService', idName: 'languageId', valueName: 'languageName', valueField: 'LanguageName',
                hid: '<%= hidLanguageId.ClientID %>', text: '<%= txtLanguageName.ClientID %>', language: '<%= ddlLanguage.ClientID %>',
                update: '<%= btnUpdateLanguage.ClientID %>', remove: '<%= btnDeleteLanguage.ClientID %>', body: 'rvLanguageList',
                cells: function (r) { return [r.LanguageName, r.LocalizationValue]; }
            },
            listingCategory: {
                service: 'ListingCategoryService', idName: 'listingCategoryId', valueName: 'category', valueField: 'Category',
                hid: '<%= hidListingCategoryId.ClientID %>', text: '<%= txtCategory.ClientID %>', language: '<%= ddlListingCategoryLanguage.ClientID %>',
                sort: '<%= txtListingCategorySortOrder.ClientID %>',
                update: '<%= btnUpdateListingCategory.ClientID %>', remove: '<%= btnDeleteListingCategory.ClientID %>', body: 'rvListingCategoryList',
                cells: function (r) { return [r.Category, r.Language, String(r.SortOrderId)]; }
            },
            jobType: {
                service: 'JobTypeService', idName: 'jobTypeId', valueName: 'jobTypeValue', valueField: 'JobTypeValue',
                hid: '<%= hidJobTypeId.ClientID %>', text: '<%= txtJobType.ClientID %>', language: '<%= ddlJobTypeLanguage.ClientID %>',
                update: '<%= btnUpdateJobType.ClientID %>', remove: '<%= btnDeleteJobType.ClientID %>', body: 'rvJobTypeList',
                cells: function (r) { return [r.JobTypeValue, r.Language]; }
            },
            jobCategory: {
                service: 'JobCategoryService', idName: 'jobCategoryId', valueName: 'category', valueField: 'Category',
                hid: '<%= hidJobCategoryId.ClientID %>', text: '<%= txtJobCategory.ClientID %>', language: '<%= ddlJobCategoryLanguage.ClientID %>',
                update: '<%= btnUpdateJobCategory.ClientID %>', remove: '<%= btnDeleteJobCategory.ClientID %>', body: 'rvJobCategoryList',
                cells: function (r) { return [r.Category, r.Language]; }
            },
            areaCode: {
                service: 'AreaCodeService', idName: 'areaCodeId', valueName: 'areaCodeValue', valueField: 'AreaCodeValue',
                hid: '<%= hidAreaCodeId.ClientID %>', text: '<%= txtAreaCode.ClientID %>', language: '<%= ddlAreaCodeLanguage.ClientID %>',
                update: '<%= btnUpdateAreaCode.ClientID %>', remove: '<%= btnDeleteAreaCode.ClientID %>', body: 'rvAreaCodeList',
                cells: function (r) { return [r.AreaCodeValue, r.Language]; }
            }
        };

        function el(id) {
            return document.getElementById(id);
        }

        function clearMessages() {
            el(errorId).style.display = 'none';
            var messages = document.querySelectorAll('.RalbeVikListingSetting .dnnFormSuccess');
            for (var i = 0; i < messages.length; i++) {
                messages[i].style.display = 'none';
            }
        }

        function showError(text) {
            el(errorId).textContent = text;
            el(errorId).style.display = '';
        }

        function makeRow(name, record) {
            var list = lists[name];
            var row = document.createElement('tr');
            row.id = name + 'Row_' + record.Id;
            row.setAttribute('data-value', record[list.valueField] || '');
            row.setAttribute('data-key', record.LocalizationValue || '');
            if (list.sort) {
                row.setAttribute('data-sort', String(record.SortOrderId));
            }
            var cells = list.cells(record);
            for (var i = 0; i < cells.length; i++) {
                var cell = document.createElement('td');
                cell.textContent = cells[i] == null ? '' : cells[i];
                row.appendChild(cell);
            }
            var edit = document.createElement('td');
            edit.innerHTML = record.EditButton;
            row.appendChild(edit);
            return row;
        }

        function resetForm(name) {
            var list = lists[name];
            el(list.hid).value = '0';
            el(list.text).value = '';
            if (list.sort) {
                el(list.sort).value = '';
            }
            el(list.update).style.visibility = 'hidden';
            el(list.remove).style.visibility = 'hidden';
        }

        // The language lists of the other tabs follow the languages added, renamed or deleted.
        function languageOptions(oldKey, record) {
            var selects = document.querySelectorAll('.RalbeVikListingSetting select.LanguageList');
            for (var i = 0; i < selects.length; i++) {
                var option = null;
                for (var j = 0; j < selects[i].options.length; j++) {
                    if (oldKey !== null && selects[i].options[j].value === oldKey) {
                        option = selects[i].options[j];
                    }
                }
                if (!record) {
                    if (option) {
                        selects[i].removeChild(option);
                    }
                    continue;
                }
                if (!option) {
                    option = document.createElement('option');
                    selects[i].appendChild(option);
                }
                option.value = record.LocalizationValue;
                option.textContent = record.LanguageName;
            }
        }

        function edit(name, id) {
            var list = lists[name];
            var row = el(name + 'Row_' + id);
            clearMessages();
            el(list.hid).value = id;
            el(list.text).value = row.getAttribute('data-value');
            el(list.language).value = row.getAttribute('data-key');
            if (list.sort) {
                el(list.sort).value = row.getAttribute('data-sort');
            }
            el(list.update).style.visibility = 'visible';
            el(list.remove).style.visibility = 'visible';
        }

        function save(name, isUpdate) {
            var list = lists[name];
            var id = isUpdate ? parseInt(el(list.hid).value, 10) || 0 : 0;
            var data = {};
            data[list.idName] = id;
            data[list.valueName] = RalbeVik.text(el(list.text).value);
            data.languageKey = el(list.language).value;
            if (list.sort) {
                data.sortOrderId = el(list.sort).value;
            }
            data.languageCode = languageCode;
            data.currentPortalId = portalId;
            clearMessages();
            RalbeVik.call(list.service, 'Save', data, function (record) {
                if (!record) {
                    return;
                }
                var row = makeRow(name, record);
                var old = el(name + 'Row_' + record.Id);
                if (name === 'language') {
                    languageOptions(old ? old.getAttribute('data-key') : null, record);
                }
                if (old) {
                    old.parentNode.replaceChild(row, old);
                } else {
                    el(list.body).appendChild(row);
                }
                resetForm(name);
                RalbeVik.showSuccess();
            });
        }

        function remove(name) {
            var list = lists[name];
            var id = parseInt(el(list.hid).value, 10) || 0;
            if (id === 0) {
                return;
            }
            var data = {};
            data[list.idName] = id;
            if (name === 'language') {
                data.currentPortalId = portalId;
            }
            clearMessages();
            RalbeVik.call(list.service, 'Delete', data, function (deleted) {
                if (deleted === false) {
                    showError(cantDelete);
                    return;
                }
                var row = el(name + 'Row_' + id);
                if (row) {
                    if (name === 'language') {
                        languageOptions(row.getAttribute('data-key'), null);
                    }
                    row.parentNode.removeChild(row);
                }
                resetForm(name);
                RalbeVik.showSuccess();
            });
        }

        function loadGeneral() {
            var language = el(generalLanguageId).value;
            clearMessages();
            if (!language) {
                return;
            }
            RalbeVik.call('ListingGeneralService', 'GetData', { languageCode: language, currentPortalId: portalId }, function (content) {
                el('rvGeneralInfo').value = content || '';
            });
        }

        function saveGeneral() {
            var language = el(generalLanguageId).value;
            clearMessages();
            if (!language) {
                return;
            }
            RalbeVik.call('ListingGeneralService', 'Save', {
                languageCode: language,
                content: RalbeVik.text(el('rvGeneralInfo').value),
                currentPortalId: portalId
            }, function () {
                RalbeVik.showSuccess();
            });
        }

        function showTab(id) {
            var tabs = document.querySelectorAll('.RalbeVikListingSetting .ListingSettingTab');
            for (var i = 0; i < tabs.length; i++) {
                tabs[i].style.display = tabs[i].id === id ? '' : 'none';
            }
            return false;
        }

        // A click on a row's edit icon (ids like languageEdit_5) loads that record into its form.
        Object.keys(lists).forEach(function (name) {
            el(lists[name].body).addEventListener('click', function (e) {
                var match = e.target.id ? e.target.id.match(new RegExp('^' + name + 'Edit_(\\d+)$')) : null;
                if (match) {
                    edit(name, match[1]);
                }
            });
        });
        el('rvGeneralInfo').value = el(generalInfoId).value;

        return { save: save, remove: remove, loadGeneral: loadGeneral, saveGeneral: saveGeneral, showTab: showTab };
    })();
</script>
