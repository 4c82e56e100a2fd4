// The store behind the stand-in is shared, so the tests stay in one class and use their own names.
using global::System;
using global::System.Runtime.InteropServices;
using global::System.Threading.Tasks;
using global::AICCCoreComponent;
using global::Xunit;

public class AICCProfileManagerTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own projected object,
    /// but the store behind all of them is still shared.
    /// </summary>
    private readonly AICCProfileManager manager = new();

    [Fact]
    public async Task SetUserProfileAssociatesOnce()
    {
        Assert.True(await manager.SetUserProfile("user.icc", 1));
        Assert.True(await manager.DisAssociateProfile("user.icc", 1));
        // The result is false because the first removal already took the name out of scope 1.
        Assert.False(await manager.DisAssociateProfile("user.icc", 1));
    }

    [Fact]
    public async Task SetSystemProfileAssociatesInItsScopeOnly()
    {
        Assert.True(await manager.SetSystemProfile("system.icc", 0));
        // Only scope 0 received the name, so removing it from scope 1 fails, while removing it
        // from scope 0 succeeds.
        Assert.False(await manager.DisAssociateProfile("system.icc", 1));
        Assert.True(await manager.DisAssociateProfile("system.icc", 0));
    }

    [Fact]
    public async Task SetAllProfilesAndAssocBaseIsTrueOnlyWhenBothSucceed()
    {
        Assert.True(await manager.SetAllProfilesAndAssocBase("all.icc", "all-system.icc", 1));
        Assert.True(await manager.DisAssociateProfile("all-system.icc", 1));
        // The empty system name makes the combined result false, even though the user name is
        // still set, because both settings are attempted.
        Assert.False(await manager.SetAllProfilesAndAssocBase("all-user.icc", "", 1));
    }

    [Fact]
    public async Task VerifyDefaultAndSetProfileSetsWhatIsNotDefault()
    {
        Assert.True(await manager.VerifyDefaultAndSetProfile("verify.icc", "verify-system.icc", 0));
        // Dissociating the user name clears it as the scope's user default. The next verify call
        // therefore no longer matches the defaults, sets both names again and returns true, which
        // lets the second removal succeed.
        Assert.True(await manager.DisAssociateProfile("verify.icc", 0));
        Assert.True(await manager.VerifyDefaultAndSetProfile("verify.icc", "verify-system.icc", 0));
        Assert.True(await manager.DisAssociateProfile("verify.icc", 0));
    }

    [Fact]
    public async Task EmptyNameOrUnknownScopeChangesNothing()
    {
        // An empty name or a scope other than 0 or 1 gives false. The last assertion shows that
        // scope.icc was never associated.
        Assert.False(await manager.SetUserProfile("", 1));
        Assert.False(await manager.SetSystemProfile("scope.icc", 2));
        Assert.False(await manager.DisAssociateProfile("scope.icc", 1));
    }

    [Fact]
    public void FromAbiGivesBackTheRegisteredWrapper()
    {
        Assert.Null(AICCProfileManager.FromAbi(0));
        // Looking up the wrapper's own native pointer gives back that same registered object
        // rather than a new wrapper.
        Assert.Same(manager, AICCProfileManager.FromAbi(((global::WinRT.IWinRTObject)manager).NativeObject.ThisPtr));
    }

    [Fact]
    public void EqualityAndHashingFollowTheNativePointer()
    {
        var other = new AICCProfileManager();
        Assert.True(manager.Equals(manager));
        Assert.False(manager == other || manager == null);
        Assert.NotEqual(manager.GetHashCode(), other.GetHashCode());
    }

    [Fact]
    public void GetInterfaceHandsOnlyNativeInterfaces()
    {
        var query = (ICustomQueryInterface)manager;
        var iid = global::WinRT.InterfaceIIDs.IInspectable_IID;
        // IInspectable is left to the runtime's default handling, only the profile manager's IID
        // is answered, and a random IID is not handled.
        Assert.Equal(CustomQueryInterfaceResult.NotHandled, query.GetInterface(ref iid, out _));
        iid = new Guid("cd3ba87f-b7c0-5737-99fb-bfb6fe3bdb61");
        Assert.Equal(CustomQueryInterfaceResult.Handled, query.GetInterface(ref iid, out _));
        iid = Guid.NewGuid();
        Assert.Equal(CustomQueryInterfaceResult.NotHandled, query.GetInterface(ref iid, out _));
    }
}
