/*
 * Ties the inherited DialogInvite data access to this application's database by returning
 * conClass's SQL connection string; the id constructor only sets id.
 */
namespace SOLTAVEL.dataprocess
{
    public class DialogInvite : Ellanor.Live.DAL.DialogInvite
    {
        public DialogInvite(int id)
        {
            this.id = id;
        }

        public DialogInvite(int companyId, int callerId, int servicerId, bool isCoerce)
            : base(companyId, callerId, servicerId, isCoerce)
        {
        }

        protected override string GetConnString()
        {
            return new conClass().sqlConstr();
        }
    }
}
