using System.Collections.Generic;
using CylaTec.DataAccess;
using System.Data;

namespace CylaTec.BusinessLogic
{
    /// <summary>
    /// Base class class for business layer functions
    /// All business layer class must inherit this class
    /// </summary>
    public class BLCommonBase
    {
        /// <summary>
        /// These fields are shared by every method of a derived class, and each call overwrites
        /// them, so they hold only the latest call's objects.
        /// </summary>
        protected List<CommandParameters> objParamList;
        protected DataTable dt;
        protected DataSet ds;
        protected DataOperation objDataOperation;      

        /// <summary>
        /// It is used to clean all unmanage object.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false (the finalizer path), other managed objects may already be
            // finalized, so they are released only through Dispose(). The null checks cover fields
            // no call has assigned yet.
            if (disposing)
            {
                if (dt != null)
                {
                    dt.Dispose();
                }

                if (ds != null)
                {
                    ds.Dispose();
                }

                if (objDataOperation != null)
                {
                    objDataOperation.Dispose();
                }                
            }
        }
    }    
}
