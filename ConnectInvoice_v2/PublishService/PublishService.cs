namespace ConnectInvoice.PublishService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SignInCompletedEventHandler(object sender, SignInCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void AppClientSyncInfoSystemCompletedEventHandler(object sender, AppClientSyncInfoSystemCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void UpdateCertificateCompletedEventHandler(object sender, UpdateCertificateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void UpdateCusCompletedEventHandler(object sender, UpdateCusCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SendInvToCQTByInvTokensCompletedEventHandler(object sender, SendInvToCQTByInvTokensCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SendInvToCQTByFkeysCompletedEventHandler(object sender, SendInvToCQTByFkeysCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SendInvNoticeErrorsCompletedEventHandler(object sender, SendInvNoticeErrorsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SendInvNoticeErrorsWidthTokenCompletedEventHandler(object sender, SendInvNoticeErrorsWidthTokenCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SendInvNoticeErrorsWithSmartCACompletedEventHandler(object sender, SendInvNoticeErrorsWithSmartCACompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SendInvErrorMTTWithTokenCompletedEventHandler(object sender, SendInvErrorMTTWithTokenCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void AdjustReplaceInvWithTokenCompletedEventHandler(object sender, AdjustReplaceInvWithTokenCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CancelInvoiceWithTokenCompletedEventHandler(object sender, CancelInvoiceWithTokenCompletedEventArgs e);
}
