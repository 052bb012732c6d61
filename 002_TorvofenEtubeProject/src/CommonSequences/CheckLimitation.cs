/*
 * Asks the current service-support user whether they may cancel the EMTB DU limitation, and
 * returns true only when both the call and the authorization succeed.
 */
using System;
using Torvofen.EtubeProject.ServiceSupport;

namespace Torvofen.EtubeProject.CommonSequences
{
    public static class CheckLimitation
    {
        // EMTB DU制限をかけるか
        public static bool IsEMTBDULimitation()
        {
            bool checkResult = false;
            try
            {
                // Any exception is swallowed and the result stays false.
                var retObj = ServiceSupportUser.Current.authCheck(ServiceSupportUser.authType.CanCancelEMTBDULimitation);
                checkResult = (retObj.result.Success && retObj.authSuccess);
            }
            catch (Exception)
            {
            }
            return checkResult;
        }
    }
}
