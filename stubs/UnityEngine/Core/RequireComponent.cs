// Stands in for UnityEngine.RequireComponent: AddComponent adds these types first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }
}
