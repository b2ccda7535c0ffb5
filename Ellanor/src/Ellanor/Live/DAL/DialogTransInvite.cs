using System;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 转移对话的请求：请另一位客服接过自己的对话
    /// </summary>
    public class DialogTransInvite : DBObject
    {
        protected Int32 dialogId;
        protected Int32 servicerId;
        protected Int32 toServicerId;

        public DialogTransInvite(Int32 dialogId, Int32 servicerId, Int32 toServicerId)
        {
            this.dialogId = dialogId;
            this.servicerId = servicerId;
            this.toServicerId = toServicerId;
        }

        public virtual Boolean Create()
        {
            BrineDor.LiveServicesDialogTransInvite.DialogTransInvite1 invite = new BrineDor.LiveServicesDialogTransInvite.DialogTransInvite1();
            invite.dialogId = this.dialogId;
            invite.servicerId = this.servicerId;
            invite.toServicerId = this.toServicerId;

            BrineDor.LiveServicesDialogTransInvite.DialogTransInvite webservice = new BrineDor.LiveServicesDialogTransInvite.DialogTransInvite();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            return webservice.Create(invite);
        }
    }
}
