/*
 * Stand-in for the LocalPolicy library (group policy objects), which no registry here serves.
 * Only what the start-up helper calls: the local computer's policy object, its machine and user
 * sections and Save. The stand-in writes the policy values straight to the registry keys the
 * sections stand for, HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER.
 */
using Microsoft.Win32;

namespace LocalPolicy
{
    public enum GroupPolicySection
    {
        Machine,
        User
    }

    public abstract class GroupPolicyObject
    {
        /// <summary>
        /// The root key under which the section's policy values are written; the caller disposes it.
        /// </summary>
        public abstract RegistryKey GetRootRegistryKey(GroupPolicySection section);

        /// <summary>
        /// Commits the policy values written under the root keys.
        /// </summary>
        public abstract void Save();
    }

    public class ComputerGroupPolicyObject : GroupPolicyObject
    {
        public override RegistryKey GetRootRegistryKey(GroupPolicySection section)
        {
            RegistryHive hive = section == GroupPolicySection.User ? RegistryHive.CurrentUser : RegistryHive.LocalMachine;
            return RegistryKey.OpenBaseKey(hive, RegistryView.Default);
        }

        public override void Save()
        {
            // The values went to the registry as they were written, so there is nothing left to commit.
        }
    }
}
