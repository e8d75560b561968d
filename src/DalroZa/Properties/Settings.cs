/*
 * Declares per-user settings kept by `ApplicationSettingsBase`. Each property reads and writes the
 * base indexer under its own name, so renaming a property changes the stored key and drops any
 * saved value.
 */
using System.Configuration;

namespace DalroZa.Properties
{
    /// <summary>
    /// The program's settings, kept per user across runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance, wrapped by `Synchronized` for use from several threads. Changes are
        /// written only when `Save` is called on it.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// An empty default means no value yet. The `bool` settings below default to "False", which
        /// is converted to the property type, so the `(bool)` casts hold.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LicenseNumber { get => (string)this[nameof(LicenseNumber)]; set => this[nameof(LicenseNumber)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsOtoSendScale { get => (bool)this[nameof(IsOtoSendScale)]; set => this[nameof(IsOtoSendScale)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsChkBoxTrEngchar { get => (bool)this[nameof(IsChkBoxTrEngchar)]; set => this[nameof(IsChkBoxTrEngchar)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsOpeningFirstRun { get => (bool)this[nameof(IsOpeningFirstRun)]; set => this[nameof(IsOpeningFirstRun)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsOto { get => (bool)this[nameof(IsOto)]; set => this[nameof(IsOto)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string importdirectory { get => (string)this[nameof(importdirectory)]; set => this[nameof(importdirectory)] = value; }
    }
}
