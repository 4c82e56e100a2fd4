/*
 * Stand-in for the Windows Runtime's interop layer (WinRT), which this machine lacks: the members
 * src/ calls. An HSTRING is a UTF-16 buffer here, and a managed interface crosses as a GCHandle.
 */
using global::System;
using global::System.Collections.Concurrent;
using global::System.Collections.Generic;
using global::System.Reflection;
using global::System.Runtime.InteropServices;
using global::System.Runtime.InteropServices.Marshalling;

namespace WinRT
{
    public sealed class WindowsRuntimeTypeAttribute(string contract) : Attribute;
    public sealed class WindowsRuntimeHelperTypeAttribute(Type helperType) : Attribute;
    public sealed class ProjectedRuntimeClassAttribute(Type defaultInterface) : Attribute;
    public sealed class ObjectReferenceWrapperAttribute(string field) : Attribute;

    public unsafe class IObjectReference(nint thisPtr)
    {
        public nint ThisPtr => thisPtr;

        internal static void* Slot(nint ptr, int slot) => (*(void***)ptr)[slot];

        public int TryAs(Guid iid, out nint ppv)
        {
            nint result;
            int hr = ((delegate* unmanaged<nint, Guid*, nint*, int>)Slot(thisPtr, 0))(thisPtr, &iid, &result);
            ppv = result;
            return hr;
        }

        public IObjectReference As(Guid iid)
        {
            Marshal.ThrowExceptionForHR(TryAs(iid, out nint ppv));
            return new IObjectReference(ppv);
        }

        public bool IsObjectInContext() => true; // this host has one context
    }

    public sealed class FactoryObjectReference<T>(nint thisPtr) : IObjectReference(thisPtr);

    public static class ActivationFactory
    {
        public static FactoryObjectReference<Interop.IActivationFactoryVftbl> Get(string typeName)
        {
            Marshal.ThrowExceptionForHR(global::AICCCoreComponent.Native.ProfileManagerComponent.GetActivationFactory(typeName, out nint factory));
            return new FactoryObjectReference<Interop.IActivationFactoryVftbl>(factory);
        }
    }

    public static unsafe class IActivationFactoryMethods
    {
        public static IObjectReference ActivateInstance<T>(IObjectReference factory)
        {
            nint instance;
            Marshal.ThrowExceptionForHR(((delegate* unmanaged<nint, nint*, int>)IObjectReference.Slot(factory.ThisPtr, 6))(factory.ThisPtr, &instance));
            return new IObjectReference(instance);
        }
    }

    public static class ComWrappersSupport
    {
        private static readonly ConcurrentDictionary<nint, object> Wrappers = new();

        public static void RegisterObjectForInterface(object wrapper, nint thisPtr) => Wrappers[thisPtr] = wrapper;

        internal static object FindObject(nint thisPtr) => Wrappers.GetValueOrDefault(thisPtr);
    }

    public static class ComWrappersHelper
    {
        public static void Init(IObjectReference objRef, bool tracked)
        {
            // This host has no reference tracker.
        }
    }

    public static class MarshalInspectable<T>
    {
        public static T FromAbi(nint ptr)
        {
            // A null pointer is not checked here, unlike CsWinRT, which returns null for it. In
            // this stub a null pointer fails the lookup and gets a new wrapper around it.
            if (ComWrappersSupport.FindObject(ptr) is T wrapper)
            {
                return wrapper;
            }
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, [new IObjectReference(ptr)], null);
        }
    }

    public static class InterfaceIIDs
    {
        public static readonly Guid IInspectable_IID = new("af86e2e0-b12d-4c6a-9c5a-d7aa65101e90");
    }

    public static class MarshalString
    {
        public static nint FromManaged(string value) => Marshal.StringToHGlobalUni(value ?? "");

        public static string FromAbi(nint hstring) => Marshal.PtrToStringUni(hstring) ?? "";

        public static void DisposeAbi(nint hstring) => Marshal.FreeHGlobal(hstring);
    }

    public static class MarshalInterface<T>
    {
        public static nint FromManaged(T value) => GCHandle.ToIntPtr(GCHandle.Alloc(value));

        // The caller owns what the ABI returned, so the handle is freed.
        public static T FromAbi(nint ptr)
        {
            if (ptr == default)
            {
                return default;
            }
            var handle = GCHandle.FromIntPtr(ptr);
            var value = (T)handle.Target;
            handle.Free();
            return value;
        }
    }

    public unsafe interface IWinRTObject : IDynamicInterfaceCastable, IUnmanagedVirtualMethodTableProvider
    {
        bool HasUnwrappableNativeObject { get; }
        IObjectReference NativeObject { get; }
        ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> QueryInterfaceCache { get; }
        ConcurrentDictionary<RuntimeTypeHandle, object> AdditionalTypeData { get; }

        // This host casts to no interface dynamically.
        bool IDynamicInterfaceCastable.IsInterfaceImplemented(RuntimeTypeHandle interfaceType, bool throwIfNotImplemented) => throwIfNotImplemented ? throw new InvalidCastException() : false;
        RuntimeTypeHandle IDynamicInterfaceCastable.GetInterfaceImplementation(RuntimeTypeHandle interfaceType) => default;
        VirtualMethodTableInfo IUnmanagedVirtualMethodTableProvider.GetVirtualMethodTableInfoForKey(Type type) => new((void*)NativeObject.ThisPtr, *(void***)NativeObject.ThisPtr);
    }
}

namespace WinRT.Interop
{
    public struct IActivationFactoryVftbl;
    public struct IUnknownVftbl;
}
