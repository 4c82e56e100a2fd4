/*
 * Stand-in for the native AICCCoreComponent component, which this machine lacks: native-callable
 * objects over an in-memory profile store shared by all instances.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Runtime.InteropServices;
using global::System.Threading.Tasks;

namespace AICCCoreComponent.Native
{
    internal static unsafe class ProfileManagerComponent
    {
        private static readonly Guid IUnknownIid = new("00000000-0000-0000-c000-000000000046");
        private static readonly Guid IProfileManagerIid = new("cd3ba87f-b7c0-5737-99fb-bfb6fe3bdb61");

        /// <summary>
        /// A Windows Runtime activation factory would also answer the IActivationFactory IID.
        /// QueryInterface here gives this factory only IUnknown and IInspectable, because the
        /// profile manager IID needs the instance vtable.
        /// </summary>
        private static readonly nint* FactoryVtbl = MakeVtbl((nint)(delegate* unmanaged<nint, nint*, int>)&ActivateInstance);
        private static readonly nint* InstanceVtbl = MakeVtbl(
            (nint)(delegate* unmanaged<nint, nint, int, nint*, int>)&SetUserProfile,
            (nint)(delegate* unmanaged<nint, nint, int, nint*, int>)&SetSystemProfile,
            (nint)(delegate* unmanaged<nint, nint, int, nint*, int>)&DisAssociateProfile,
            (nint)(delegate* unmanaged<nint, nint, nint, int, nint*, int>)&SetAllProfilesAndAssocBase,
            (nint)(delegate* unmanaged<nint, nint, nint, int, nint*, int>)&VerifyDefaultAndSetProfile);

        // Per registry scope (0 system-wide, 1 current user): the associated names, and the defaults (0 user, 1 system).
        private static readonly HashSet<string>[] Associated = { new(), new() };
        private static readonly string[][] Defaults = { new string[2], new string[2] };

        internal static int GetActivationFactory(string className, out nint factory)
        {
            factory = className == "AICCCoreComponent.AICCProfileManager" ? Create(FactoryVtbl) : default;
            return factory == default ? unchecked((int)0x80040154) : 0; // REGDB_E_CLASSNOTREG
        }

        private static nint* MakeVtbl(params nint[] methods)
        {
            nint[] slots =
            [
                (nint)(delegate* unmanaged<nint, Guid*, nint*, int>)&QueryInterface,
                (nint)(delegate* unmanaged<nint, uint>)&AddRefOrRelease,
                (nint)(delegate* unmanaged<nint, uint>)&AddRefOrRelease,
                (nint)(delegate* unmanaged<nint, nint, nint, int>)&NotImplemented,
                (nint)(delegate* unmanaged<nint, nint, nint, int>)&NotImplemented,
                (nint)(delegate* unmanaged<nint, nint, nint, int>)&NotImplemented,
                .. methods,
            ];
            var vtbl = (nint*)NativeMemory.Alloc((nuint)(slots.Length * sizeof(nint)));
            slots.CopyTo(new Span<nint>(vtbl, slots.Length));
            return vtbl;
        }

        private static nint Create(nint* vtbl)
        {
            var obj = (nint**)NativeMemory.Alloc((nuint)sizeof(nint));
            *obj = vtbl;
            return (nint)obj;
        }

        [UnmanagedCallersOnly]
        private static int QueryInterface(nint obj, Guid* iid, nint* ppv)
        {
            if (*iid != IUnknownIid && *iid != global::WinRT.InterfaceIIDs.IInspectable_IID && (*iid != IProfileManagerIid || *(nint**)obj != InstanceVtbl))
            {
                *ppv = default;
                return unchecked((int)0x80004002); // E_NOINTERFACE
            }
            *ppv = obj;
            return 0;
        }

        // Objects here live as long as the process, so no count is kept.
        [UnmanagedCallersOnly]
        private static uint AddRefOrRelease(nint obj) => 1;

        // GetIids, GetRuntimeClassName and GetTrustLevel: nothing here asks for type information.
        [UnmanagedCallersOnly]
        private static int NotImplemented(nint obj, nint first, nint second) => unchecked((int)0x80004001); // E_NOTIMPL

        [UnmanagedCallersOnly]
        private static int ActivateInstance(nint factory, nint* instance)
        {
            *instance = Create(InstanceVtbl);
            return 0;
        }

        [UnmanagedCallersOnly]
        private static int SetUserProfile(nint obj, nint profileName, int regScope, nint* operation) => Complete(SetDefault(Read(profileName), regScope, 0), operation);

        [UnmanagedCallersOnly]
        private static int SetSystemProfile(nint obj, nint profileName, int regScope, nint* operation) => Complete(SetDefault(Read(profileName), regScope, 1), operation);

        [UnmanagedCallersOnly]
        private static int DisAssociateProfile(nint obj, nint profileName, int regScope, nint* operation) => Complete(DisAssociate(Read(profileName), regScope), operation);

        [UnmanagedCallersOnly]
        private static int SetAllProfilesAndAssocBase(nint obj, nint userProfileName, nint systemProfileName, int regScope, nint* operation) => Complete(SetBoth(Read(userProfileName), Read(systemProfileName), regScope), operation);

        [UnmanagedCallersOnly]
        private static int VerifyDefaultAndSetProfile(nint obj, nint userProfileName, nint systemProfileName, int regScope, nint* operation) => Complete(VerifyAndSet(Read(userProfileName), Read(systemProfileName), regScope), operation);

        private static string Read(nint hstring) => global::WinRT.MarshalString.FromAbi(hstring);

        private static int Complete(bool result, nint* operation)
        {
            *operation = global::WinRT.MarshalInterface<global::Windows.Foundation.IAsyncOperation<bool>>.FromManaged(new global::Windows.Foundation.TaskOperation<bool>(Task.FromResult(result)));
            return 0;
        }

        private static bool SetDefault(string profileName, int regScope, int which)
        {
            if (profileName.Length == 0 || regScope is not (0 or 1))
            {
                return false;
            }
            Associated[regScope].Add(profileName);
            Defaults[regScope][which] = profileName;
            return true;
        }

        private static bool DisAssociate(string profileName, int regScope)
        {
            if (regScope is not (0 or 1) || !Associated[regScope].Remove(profileName))
            {
                return false;
            }
            var defaults = Defaults[regScope];
            defaults[0] = defaults[0] == profileName ? null : defaults[0];
            defaults[1] = defaults[1] == profileName ? null : defaults[1];
            return true;
        }

        // Both are set even when the first fails.
        private static bool SetBoth(string userProfileName, string systemProfileName, int regScope) => SetDefault(userProfileName, regScope, 0) & SetDefault(systemProfileName, regScope, 1);

        private static bool VerifyAndSet(string userProfileName, string systemProfileName, int regScope) => regScope is 0 or 1 && Defaults[regScope][0] == userProfileName && Defaults[regScope][1] == systemProfileName || SetBoth(userProfileName, systemProfileName, regScope);
    }
}
