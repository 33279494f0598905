/*
 * WCF contract with a single call that stops streaming.
 */
using System.ServiceModel;

namespace Utility.Interfaces
{
    [ServiceContract]
    public interface IUtil
    {
        [OperationContract]
        void StopStreaming();
    }
}
