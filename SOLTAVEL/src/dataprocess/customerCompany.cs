/*
 * Binds CustomerCompanyBase to the application's connection string from conClass, with both
 * constructors passing straight through to the base.
 */
using System;
using Ellanor.Live.BLL;
using Ellanor.Live.DAL;
namespace SOLTAVEL.dataprocess
{
   internal class CustomerCompany:CustomerCompanyBase
    {
        public CustomerCompany() : base() { }
        public CustomerCompany(int id) : base(id) { }
        protected override String GetConnString()
        {
            conClass sqlC = new conClass();
            return sqlC.sqlConstr();
        }
    }
}
