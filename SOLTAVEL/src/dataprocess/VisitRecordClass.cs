/*
 * Gives the VisitAnnal data-access base this application's SQL connection string from conClass.
 */
namespace SOLTAVEL.dataprocess
{
    internal class VisitRecordClass : Ellanor.Live.DAL.VisitAnnal
    {
        public VisitRecordClass(int id)
            : base(id)
        {
        }

        protected override string GetConnString()
        {
            return new conClass().sqlConstr();
        }
    }
}
