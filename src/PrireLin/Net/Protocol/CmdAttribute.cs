/*
 * Attribute that attaches a protocol code, two Type values and an optional description to a class;
 * ProtocolManager registers classes carrying it and checks only that it is present.
 */
using System;

namespace PrireLin.Net.Protocol
{
    public class CmdAttribute : Attribute
    {
        private int _code;
        private string _desc;
        private Type _type;
        private Type _reqType;
        public CmdAttribute(int code, Type type, Type reqType, string desc = "")
        {
            _code = code;
            _reqType = reqType;
            _type = type;
            _desc = desc;
        }

        public int code { get { return _code; } }
        public string desc {
            get { return _desc; }
        }
        public Type type {
            get {
                return _type;
            }
        }

        public Type reqType {
            get {
                return _reqType;
            }
        }
    }
}
