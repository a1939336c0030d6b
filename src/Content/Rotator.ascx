<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.Rotator" %>
<div class="RalbeVikRotator">
    <asp:PlaceHolder ID="MessagePlaceHolder" runat="server" />
    <asp:PlaceHolder ID="RotatorPlaceHolder" runat="server" />
</div>
<script>
    (function () {
        var items = document.querySelectorAll('#slider li');
        var delay = <%= Delay %>;
        var current = 0;
        if (items.length === 0) {
            return;
        }
        for (var i = 1; i < items.length; i++) {
            items[i].style.display = 'none';
        }
        if (items.length > 1 && delay > 0) {
            setInterval(function () {
                items[current].style.display = 'none';
                current = (current + 1) % items.length;
                items[current].style.display = '';
            }, delay);
        }
    })();
</script>
