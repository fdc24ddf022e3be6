/*
 * WCF service contract exposing one operation that takes a string query and returns a string
 * reply.
 */
using System.ServiceModel;

namespace SYTAREX.Services
{
    [ServiceContract]
    public interface INetPipeMessage
    {
        [OperationContract]
        string SendMessage(string query);
    }
}
