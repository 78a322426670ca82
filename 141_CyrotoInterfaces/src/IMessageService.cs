/*
 * The client side of the application server's message service: one Excute call carries the
 * server assembly, the method and its parameters and brings back the return value. Names and
 * namespaces match the server's contract so the two sides agree on the wire.
 */
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Cyroto.Interfaces
{
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "http://www.peltera.com/Async")]
    public interface IMessageService
    {
        [OperationContract]
        CompositeType Excute(CompositeType Data);
    }

    [KnownType(typeof(DataSet))]
    [KnownType(typeof(DataTable))]
    [KnownType(typeof(Hashtable))]
    [KnownType(typeof(byte[]))]
    [KnownType(typeof(bool[]))]
    [KnownType(typeof(string[]))]
    [KnownType(typeof(short[]))]
    [KnownType(typeof(int[]))]
    [KnownType(typeof(long[]))]
    [KnownType(typeof(ArrayList[]))]
    [KnownType(typeof(Hashtable[]))]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(DataTable[]))]
    [KnownType(typeof(DataSet[]))]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/NorriVia")]
    public class CompositeType
    {
        [DataMember]
        public string AssemblyName = "";
        [DataMember]
        public string MethodName = "";
        [DataMember]
        public object[] Parameters;
        [DataMember]
        public object ReturnValue;
    }
}
