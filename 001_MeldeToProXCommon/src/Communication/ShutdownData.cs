/*
 * Login response holding a single read-only flag, DisableService, fixed at construction by
 * assembly-internal code.
 */
namespace MeldeTo.ProX.Common.Communication{
    public class ShutdownData : ILoginResponse {

        public bool DisableService{get{return _disableService;}}
        private bool _disableService=false;

        internal ShutdownData(bool disableService){
            _disableService=disableService;
        }
    }
}
