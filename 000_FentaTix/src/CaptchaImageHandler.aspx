<%@ Page Language="C#" AutoEventWireup="true" Inherits="FentaTix.Web.CaptchaImageHandler" EnableViewState="false" %>
