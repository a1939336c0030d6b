<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.Listing" %>
<div class="RalbeVikListing">
    <asp:PlaceHolder ID="MessagePlaceHolder" runat="server" />
    <div id="FilterPane" runat="server" class="FilterPane">
        <div id="AreaCode" runat="server">
            <asp:Label ID="lblAreaCode" runat="server" resourcekey="lblAreaCode" />
            <asp:CheckBoxList ID="chklAreaCode" runat="server" RepeatLayout="Flow" />
        </div>
        <div id="JobCategory" runat="server">
            <asp:Label ID="lblJobCategory" runat="server" resourcekey="lblJobCategory" />
            <asp:CheckBoxList ID="chklJobCategory" runat="server" RepeatLayout="Flow" />
        </div>
        <div id="JobType" runat="server">
            <asp:Label ID="lblJobType" runat="server" resourcekey="lblJobType" />
            <asp:CheckBoxList ID="chklJobType" runat="server" RepeatLayout="Flow" />
        </div>
        <asp:LinkButton ID="btnFilter" runat="server" resourcekey="btnFilter" OnClientClick="return filterListings();" />
    </div>
    <div id="ListingList">
        <asp:Repeater ID="rptListingList" runat="server">
            <ItemTemplate>
                <div class="ListingItem"><%# Eval("ListingItem") %></div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
</div>
<script>
    function changeColor(item) {
        var box = item.tagName === 'INPUT' ? item : item.querySelector('input');
        var label = box.parentNode.querySelector('label[for="' + box.id + '"]');
        if (label) {
            label.style.fontWeight = box.checked ? 'bold' : '';
        }
    }

    function checkedIds(listId) {
        var ids = '';
        var boxes = document.querySelectorAll('#' + listId + ' input[type=checkbox]');
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].checked) {
                ids += boxes[i].value + ',';
            }
        }
        return ids;
    }

    function filterListings() {
        RalbeVik.call('JobListingService', 'GetListings', {
            areaCode: checkedIds('<%= chklAreaCode.ClientID %>'),
            jobCategory: checkedIds('<%= chklJobCategory.ClientID %>'),
            jobType: checkedIds('<%= chklJobType.ClientID %>'),
            language: '<%= Language %>',
            currentPortalId: <%= CurrentPortalId %>
        }, function (listings) {
            var html = '';
            for (var i = 0; i < listings.length; i++) {
                html += '<div class="ListingItem">' + listings[i].ListingItem + '</div>';
            }
            document.getElementById('ListingList').innerHTML = html || '<%= AlteLor.Modules.RalbeVik.Localizations.MiscLocalization.NoItemsFound %>';
        });
        return false;
    }
</script>
