<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PopupHeader.ascx.cs" Inherits="UserControls_PopupHeader" %>
<script type="text/javascript">
    function showModalPopup(title, message, callback) {
        var box = document.createElement("div");
        box.className = "modalPopup";
        box.innerHTML = "<b></b><p></p><input type='button' value='OK' />";
        box.childNodes[0].textContent = title;
        box.childNodes[1].textContent = message;
        box.childNodes[2].onclick = function () {
            box.parentNode.removeChild(box);
            if (callback) callback();
        };
        document.body.appendChild(box);
    }
</script>
