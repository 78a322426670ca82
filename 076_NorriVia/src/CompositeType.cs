/*
 * A serializable request and reply envelope for the message service: a caller fills AssemblyName,
 * MethodName and Parameters, and the service answers with a fresh instance that carries only
 * ReturnValue.
 */
using System.Collections;
using System.Runtime.Serialization;
using System.Data;

namespace NorriVia
{
    /// <summary>
    /// Parameters and ReturnValue are typed object, so every runtime type they may carry, such as
    /// data sets, hashtables and arrays, must be listed here for the data contract serializer to
    /// accept it.
    /// </summary>
    [KnownType(typeof(object))]
    [KnownType(typeof(DataSet))]
    [KnownType(typeof(DataTable))]
    [KnownType(typeof(Hashtable))]
    [KnownType(typeof(byte))]
    [KnownType(typeof(byte[]))]
    [KnownType(typeof(bool[]))]
    [KnownType(typeof(string[]))]
    [KnownType(typeof(short[]))]
    [KnownType(typeof(int[]))]
    [KnownType(typeof(long[]))]
    [KnownType(typeof(System.Collections.ArrayList[]))]
    [KnownType(typeof(System.Collections.Hashtable[]))]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(DataTable[]))]
    [KnownType(typeof(DataSet[]))]
    [DataContract]
    public class CompositeType
    {
        private string _AssemblyName = "";
        [DataMember]
        public string AssemblyName
        {
            get { return _AssemblyName; }
            set { _AssemblyName = value; }
        }
        private string _MethodName = "";
        [DataMember]
        public string MethodName
        {
            get { return _MethodName; }
            set { _MethodName = value; }
        }
        /// <summary>
        /// Null unless the caller sets it; the login message reads items 0 and 1.
        /// </summary>
        private object[] _Parameters;
        [DataMember]
        public object[] Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }
        private object _ReturnValue;
        [DataMember]
        public object ReturnValue
        {
            get { return _ReturnValue; }
            set { _ReturnValue = value; }
        }
    }
}
