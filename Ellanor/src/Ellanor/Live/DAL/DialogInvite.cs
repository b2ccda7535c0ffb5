/*
 * Holds the data for a dialog invitation and sends it to a web service: Create copies the company,
 * caller and servicer ids and the isCoerce flag into the service's data object, then calls the
 * service's Create.
 */
using System;
namespace Ellanor.Live.DAL
{
    public class DialogInvite : DBObject
    {
        protected Int32 id;
        protected Int32 companyId;
        protected Int32 callerId;
        protected Int32 servicerId;
        protected Boolean isCoerce;

        /// <summary>
        /// Subclasses can start with all fields at their defaults; the id field is not set by
        /// either constructor.
        /// </summary>
        protected DialogInvite()
        {
        }
        public DialogInvite(Int32 companyId, Int32 callerId, Int32 servicerId, Boolean isCoerce)
        {
            this.callerId = callerId;
            this.companyId = companyId;
            this.servicerId = servicerId;
            this.isCoerce = isCoerce;
        }

        public virtual void Create()
        {
            BrineDor.LiveServicesDialogInvite.DialogInvite1 dialogInvite = new BrineDor.LiveServicesDialogInvite.DialogInvite1();
            dialogInvite.companyId = this.companyId;
            dialogInvite.callerId = this.callerId;
            dialogInvite.servicerId = this.servicerId;
            dialogInvite.isCoerce = this.isCoerce;


            BrineDor.LiveServicesDialogInvite.DialogInvite webservice = new BrineDor.LiveServicesDialogInvite.DialogInvite();
            // The shared cookie container from LoginClass is attached so the request carries the
            // cookies stored there.
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            webservice.Create(dialogInvite);
        }
    }
}
