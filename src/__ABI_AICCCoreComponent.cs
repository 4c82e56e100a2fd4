/*
 * Wraps a native runtime class that manages profiles in a managed sealed class: callers construct
 * it, then call five asynchronous profile operations that each complete with a bool. Construction
 * gets a cached activation factory, activates an instance, narrows it to the profile-manager
 * interface named by a byte table, and registers the wrapper against the native pointer. Each
 * public operation passes the stored interface reference and its arguments to static ABI helper
 * methods. Equality and hashing compare native pointers, and two lazily created concurrent
 * dictionaries serve the runtime's interface lookups.
 */
using global::System;
using global::System.Runtime.InteropServices;
using WinRT;

#pragma warning disable CSWINTEROP0003

namespace AICCCoreComponent
{
    [WindowsRuntimeType("AICCCoreComponent")]
    [WindowsRuntimeHelperType(typeof(ABI.AICCCoreComponent.AICCProfileManager))]
    [ProjectedRuntimeClass(typeof(IAICCProfileManager))]
    [ObjectReferenceWrapper("_inner")]
    public sealed class AICCProfileManager : global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<AICCProfileManager>
            {
        /// <summary>
        /// Interface reference set once in the internal constructor; every public operation,
        /// ThisPtr, equality and NativeObject read it.
        /// </summary>
        private readonly WinRT.IObjectReference _inner;

                /// <summary>
                /// Raw native pointer used for registration, equality and hashing.
                /// </summary>
                private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;

                private WinRT.IObjectReference _objRef_global__AICCCoreComponent_IAICCProfileManager => _inner;

                /// <summary>
                /// Returns the cached factory only when it is non-null and IsObjectInContext
                /// reports true; otherwise it fetches the factory by runtime class name and stores
                /// it, so a caller in another context gets a fresh factory. Threads racing here may
                /// each fetch one, and the last write is the one kept.
                /// </summary>
                private static global::WinRT.FactoryObjectReference<global::WinRT.Interop.IActivationFactoryVftbl> _objRef_global__AICCCoreComponent_AICCProfileManager
        {
            get
            {
                var _local = ___objRef_global__AICCCoreComponent_AICCProfileManager;
                if (_local is not null && _local.IsObjectInContext())
                {
                    return _local;
                }
                return ___objRef_global__AICCCoreComponent_AICCProfileManager = WinRT.ActivationFactory.Get("AICCCoreComponent.AICCProfileManager");
            }
        }
        /// <summary>
        /// Volatile so a factory stored by one thread is seen by readers on other threads without a
        /// lock.
        /// </summary>
        private static volatile global::WinRT.FactoryObjectReference<global::WinRT.Interop.IActivationFactoryVftbl> ___objRef_global__AICCCoreComponent_AICCProfileManager;
        /// <summary>
        /// Activates with no arguments through the factory, then chains to the internal
        /// constructor, which narrows the result to the profile-manager interface; only after that
        /// does the body register this wrapper for ThisPtr and initialize the helper.
        /// </summary>
        public AICCProfileManager() : this(global::WinRT.IActivationFactoryMethods.ActivateInstance<global::WinRT.Interop.IUnknownVftbl>(_objRef_global__AICCCoreComponent_AICCProfileManager))
        {
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, this.ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner, false);
        }
        
        
        /// <summary>
        /// A zero pointer yields null instead of a wrapper; any other pointer goes through
        /// MarshalInspectable.
        /// </summary>
        public static AICCProfileManager FromAbi(nint ptr) => ptr == default ? null : global::WinRT.MarshalInspectable<AICCProfileManager>.FromAbi(ptr);



        internal AICCProfileManager(WinRT.IObjectReference value)
        {
        // The 16-byte table becomes a Guid, and the reference returned by As for that interface is
        // kept instead of the activated one.
        _inner = value.As(new Guid(global::InterfaceIdBytes.ProfileManagerIdBytes()));
        }

        /// <summary>
        /// A null operand counts as a zero pointer, so two nulls are equal and null never equals a
        /// live wrapper; two distinct wrappers over the same native pointer compare equal.
        /// </summary>
        public static bool operator ==(AICCProfileManager x, AICCProfileManager y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(AICCProfileManager x, AICCProfileManager y) => !(x == y);
        public bool Equals(AICCProfileManager other) => this == other;
        public override bool Equals(object obj) => obj is AICCProfileManager o && this == o;
        /// <summary>
        /// Hashes the same pointer that equality compares, so equal wrappers hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // CompareExchange stores a new dictionary only if the field is still null, so racing
            // threads all return the one that won and any losing dictionary is dropped.
            global::System.Threading.Interlocked.CompareExchange(ref this._queryInterfaceCache, new(), null);
            return this._queryInterfaceCache;
        }

        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        /// <summary>
        /// Created on first access, not in the constructor.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => this._queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref this._additionalTypeData, new(), null);
            return this._additionalTypeData;
        }

        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Same lazy pattern as the query cache, on a separate field.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => this._additionalTypeData ?? MakeAdditionalTypeData();


            /// <summary>
            /// Set the User Profile.
            /// </summary>
                        public global::Windows.Foundation.IAsyncOperation<bool> SetUserProfile(string profileName, int regScope) => ABI.AICCCoreComponent.IAICCProfileManagerMethods.SetUserProfile(_objRef_global__AICCCoreComponent_IAICCProfileManager, profileName, regScope);
            /// <summary>
            /// Set the System Profile.
            /// </summary>
            public global::Windows.Foundation.IAsyncOperation<bool> SetSystemProfile(string profileName, int regScope) => ABI.AICCCoreComponent.IAICCProfileManagerMethods.SetSystemProfile(_objRef_global__AICCCoreComponent_IAICCProfileManager, profileName, regScope);
            /// <summary>
            /// DisAssociate the profile for the given scope
            /// </summary>
            public global::Windows.Foundation.IAsyncOperation<bool> DisAssociateProfile(string profileName, int regScope) => ABI.AICCCoreComponent.IAICCProfileManagerMethods.DisAssociateProfile(_objRef_global__AICCCoreComponent_IAICCProfileManager, profileName, regScope);
            /// <summary>
            /// Set both User & System profiles at once
            /// </summary>
            public global::Windows.Foundation.IAsyncOperation<bool> SetAllProfilesAndAssocBase(string userProfileName, string systemProfileName, int regScope) => ABI.AICCCoreComponent.IAICCProfileManagerMethods.SetAllProfilesAndAssocBase(_objRef_global__AICCCoreComponent_IAICCProfileManager, userProfileName, systemProfileName, regScope);
            /// <summary>
            /// Verify the defaults and set both User & System profiles
            /// </summary>
            public global::Windows.Foundation.IAsyncOperation<bool> VerifyDefaultAndSetProfile(string userProfileName, string systemProfileName, int regScope) => ABI.AICCCoreComponent.IAICCProfileManagerMethods.VerifyDefaultAndSetProfile(_objRef_global__AICCCoreComponent_IAICCProfileManager, userProfileName, systemProfileName, regScope);

        private bool IsOverridableInterface(Guid iid)
        {
            return false;
        }

        /// <summary>
        /// An overridable interface and IInspectable are left NotHandled so the runtime answers them
        /// itself; any other IID is requested from the native object, and a non-negative HRESULT
        /// from TryAs returns Handled with ppv holding the pointer.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            // Assigned up front because the IInspectable path returns before TryAs writes the out
            // parameter.
            ppv = default;

            if (IsOverridableInterface(iid) || WinRT.InterfaceIIDs.IInspectable_IID == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }

            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }

            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
/// <summary>
/// Holds 16-byte tables that are turned into interface Guids; ProfileManagerIdBytes feeds the
/// internal constructor.
/// </summary>
internal sealed class InterfaceIdBytes
{
internal static global::System.ReadOnlySpan<byte> AlternateIdBytes() =>
    new byte[] { 111, 204, 117, 67, 241, 255, 173, 81, 170, 84, 189, 64, 165, 69, 24, 14 };
/// <summary>
/// The Guid constructor reads these bytes as its binary layout.
/// </summary>
internal static global::System.ReadOnlySpan<byte> ProfileManagerIdBytes() =>
    new byte[] { 127, 168, 59, 205, 192, 183, 55, 87, 153, 251, 191, 182, 254, 59, 219, 97 };
}
#pragma warning restore CSWINTEROP0003
