// Runs the five profile operations once and prints each result.
using global::System;

// The arguments must be a numeric regScope followed by two profile names, for example "example 1
// user.icc system.icc". Anything shorter, or a non-numeric scope, prints the usage line and exits
// with 1.
if (args.Length < 3 || !int.TryParse(args[0], out int regScope))
{
    Console.WriteLine("usage: example regScope userProfile systemProfile");
    return 1;
}

// Each await below waits on the returned IAsyncOperation<bool> through the GetAwaiter extension,
// then prints the resulting bool.
var manager = new global::AICCCoreComponent.AICCProfileManager();
Console.WriteLine($"SetUserProfile: {await manager.SetUserProfile(args[1], regScope)}");
Console.WriteLine($"SetSystemProfile: {await manager.SetSystemProfile(args[2], regScope)}");
Console.WriteLine($"SetAllProfilesAndAssocBase: {await manager.SetAllProfilesAndAssocBase(args[1], args[2], regScope)}");
Console.WriteLine($"VerifyDefaultAndSetProfile: {await manager.VerifyDefaultAndSetProfile(args[1], args[2], regScope)}");
Console.WriteLine($"DisAssociateProfile: {await manager.DisAssociateProfile(args[1], regScope)}");
return 0;
