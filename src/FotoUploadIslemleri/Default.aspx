<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="FotoUploadIslemleri.Default" %>
<%@ Register Src="~/ResimUpload.ascx" TagPrefix="uc" TagName="ResimUpload" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Fotoğraf Yükle</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:ResimUpload ID="ResimUpload1" runat="server" />
    </form>
</body>
</html>
