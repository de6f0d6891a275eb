/*
 * Describes a mapped member by its MemberInfo, whether it is a field, and its Type.
 */
using System;
using System.Reflection;
using LitJson;


namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}
