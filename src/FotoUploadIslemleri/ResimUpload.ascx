<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ResimUpload.ascx.cs" Inherits="FotoUploadIslemleri.ResimUpload" %>
<link href="node_modules/jquery-jcrop/css/jquery.Jcrop.min.css" rel="stylesheet" />
<script src="node_modules/jquery/dist/jquery.min.js"></script>
<script src="node_modules/jquery-jcrop/js/jquery.Jcrop.min.js"></script>

<asp:HiddenField ID="X" runat="server" />
<asp:HiddenField ID="Y" runat="server" />
<asp:HiddenField ID="W" runat="server" />
<asp:HiddenField ID="H" runat="server" />

<asp:Panel ID="pnlResimUpload" runat="server">
    <asp:FileUpload ID="fUpload" runat="server" />
    <asp:Button ID="btnYukle" runat="server" Text="Yükle" OnClick="btnYukle_Click" />
    <br />
    <asp:Label ID="lblHata" runat="server" ForeColor="Red" EnableViewState="false" />
</asp:Panel>

<asp:Panel ID="pnlResimCrop" runat="server" Visible="false">
    <asp:Label ID="lblBilgi2" runat="server" />
    <br />
    <asp:Image ID="imgCrop" runat="server" EnableViewState="false" />
    <br />
    <asp:Button ID="btnKes" runat="server" Text="Kes" OnClick="btnKes_Click" EnableViewState="false" />
    <asp:Panel ID="pnlYeniResimYukle" runat="server" Visible="false" EnableViewState="false">
        <asp:Image ID="imgCropped" runat="server" />
        <asp:Label ID="lblBilgi" runat="server" />
        <br />
        <asp:LinkButton ID="lbtnYeniResim" runat="server" Text="Yeni resim yükle" OnClick="lbtnYeniResim_Click" />
    </asp:Panel>
</asp:Panel>

<script>
    $(function () {
        $('#<%= imgCrop.ClientID %>').Jcrop({ onSelect: secimYaz, onChange: secimYaz });
    });

    function secimYaz(c) {
        $('#<%= X.ClientID %>').val(c.x);
        $('#<%= Y.ClientID %>').val(c.y);
        $('#<%= W.ClientID %>').val(c.w);
        $('#<%= H.ClientID %>').val(c.h);
    }
</script>
