/*
 * The interface that AICCProfileManager projects, and the ABI helpers that call its vtable: after
 * IUnknown (0-2) and IInspectable (3-5), the five operations take slots 6-10.
 */
using global::System;
using global::System.Runtime.InteropServices;
using global::Windows.Foundation;
using global::WinRT;

namespace AICCCoreComponent
{
    /// <summary>
    /// The GUID is the IID the native object must accept in QueryInterface. The helpers below call
    /// these five operations by vtable slot, 6 to 10, in this declaration order.
    /// </summary>
    [WindowsRuntimeType("AICCCoreComponent")]
    [Guid("cd3ba87f-b7c0-5737-99fb-bfb6fe3bdb61")]
    internal interface IAICCProfileManager
    {
        IAsyncOperation<bool> SetUserProfile(string profileName, int regScope);
        IAsyncOperation<bool> SetSystemProfile(string profileName, int regScope);
        IAsyncOperation<bool> DisAssociateProfile(string profileName, int regScope);
        IAsyncOperation<bool> SetAllProfilesAndAssocBase(string userProfileName, string systemProfileName, int regScope);
        IAsyncOperation<bool> VerifyDefaultAndSetProfile(string userProfileName, string systemProfileName, int regScope);
    }
}

namespace ABI.AICCCoreComponent
{
    // The runtime class's ABI helper type: no member of it is called.
    internal static class AICCProfileManager
    {
    }

    /// <summary>
    /// Each public method only chooses its vtable slot and forwards to one of two Invoke overloads,
    /// chosen by whether the operation takes one name or two.
    /// </summary>
    internal static unsafe class IAICCProfileManagerMethods
    {
        public static IAsyncOperation<bool> SetUserProfile(IObjectReference _obj, string profileName, int regScope) => Invoke(_obj, 6, profileName, regScope);
        public static IAsyncOperation<bool> SetSystemProfile(IObjectReference _obj, string profileName, int regScope) => Invoke(_obj, 7, profileName, regScope);
        public static IAsyncOperation<bool> DisAssociateProfile(IObjectReference _obj, string profileName, int regScope) => Invoke(_obj, 8, profileName, regScope);
        public static IAsyncOperation<bool> SetAllProfilesAndAssocBase(IObjectReference _obj, string userProfileName, string systemProfileName, int regScope) => Invoke(_obj, 9, userProfileName, systemProfileName, regScope);
        public static IAsyncOperation<bool> VerifyDefaultAndSetProfile(IObjectReference _obj, string userProfileName, string systemProfileName, int regScope) => Invoke(_obj, 10, userProfileName, systemProfileName, regScope);

        /// <summary>
        /// The name is converted to an ABI string and the native method at the given slot is
        /// called. That method writes an operation pointer into __retval, a failing HRESULT is
        /// turned into an exception, and the pointer is wrapped back as a managed
        /// IAsyncOperation&lt;bool&gt;.
        /// </summary>
        private static IAsyncOperation<bool> Invoke(IObjectReference _obj, int slot, string profileName, int regScope)
        {
            var thisPtr = _obj.ThisPtr;
            nint __profileName = MarshalString.FromManaged(profileName);
            nint __retval = default;
            try
            {
                // The object's first pointer-sized word is its vtable. Slot 6 is the first method
                // after IUnknown's three and IInspectable's three. The function-pointer signature
                // must match the native method's parameters and HRESULT return exactly.
                Marshal.ThrowExceptionForHR(((delegate* unmanaged<nint, nint, int, nint*, int>)(*(void***)thisPtr)[slot])(thisPtr, __profileName, regScope, &__retval));
                return MarshalInterface<IAsyncOperation<bool>>.FromAbi(__retval);
            }
            finally
            {
                // The finally block frees the string even when the call throws. KeepAlive keeps
                // _obj reachable until the raw thisPtr is no longer in use.
                MarshalString.DisposeAbi(__profileName);
                GC.KeepAlive(_obj);
            }
        }

        /// <summary>
        /// Follows the same steps as the one-name overload, passing the user name before the system
        /// name and freeing both strings afterwards.
        /// </summary>
        private static IAsyncOperation<bool> Invoke(IObjectReference _obj, int slot, string userProfileName, string systemProfileName, int regScope)
        {
            var thisPtr = _obj.ThisPtr;
            nint __userProfileName = MarshalString.FromManaged(userProfileName);
            nint __systemProfileName = MarshalString.FromManaged(systemProfileName);
            nint __retval = default;
            try
            {
                Marshal.ThrowExceptionForHR(((delegate* unmanaged<nint, nint, nint, int, nint*, int>)(*(void***)thisPtr)[slot])(thisPtr, __userProfileName, __systemProfileName, regScope, &__retval));
                return MarshalInterface<IAsyncOperation<bool>>.FromAbi(__retval);
            }
            finally
            {
                MarshalString.DisposeAbi(__userProfileName);
                MarshalString.DisposeAbi(__systemProfileName);
                GC.KeepAlive(_obj);
            }
        }
    }
}
