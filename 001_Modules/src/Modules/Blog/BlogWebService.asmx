<%@ WebService Language="C#" Class="FentaTix.Modules.Blog.BlogWebService" %>
