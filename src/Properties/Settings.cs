/*
 * Keeps the window's range limits, statistics buffer length, last register address, last command
 * line, stored version text and first-start flag as user-scoped values that persist across runs.
 * All code reaches them through the single synchronized instance in Default, so the window and the
 * tests read and write the same values. A change becomes durable only when Save runs, and Reload
 * rereads what was stored.
 */
namespace Argos_3D_P100_Visualizer.Properties
{
    /// <summary>
    /// User-scoped settings kept between runs. The defaults are the values the designer puts in
    /// the form's boxes.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so that reads and writes from several threads are
        /// serialized; it is built once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Mono's settings provider writes a setting that was never assigned in this run as empty
        /// text, so each value is assigned once before it is saved.
        /// </summary>
        public override void Save()
        {
            // Properties lists every setting declared below, so each one is assigned once,
            // including any still at its default.
            foreach (global::System.Configuration.SettingsProperty property in Properties)
            {
                // Reading and writing back the same value leaves it unchanged: range_max_ch1 still
                // at its default is read as "3500" and written back as "3500".
                this[property.Name] = this[property.Name];
            }
            // The base save runs only after the loop, so no setting is written while still
            // unassigned.
            base.Save();
        }

        /// <summary>
        /// Empty by default; the tests store an older version text here and expect the next window
        /// start to replace it with the running version.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ApplicationVersion
        {
            get
            {
                return ((string)(this["ApplicationVersion"]));
            }
            set
            {
                this["ApplicationVersion"] = value;
            }
        }

        /// <summary>
        /// Channel 1's limits are kept as the typed text, defaults 0 and 3500; nothing here checks
        /// that they parse as numbers.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string range_min_ch1
        {
            get
            {
                return ((string)(this["range_min_ch1"]));
            }
            set
            {
                this["range_min_ch1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3500")]
        public string range_max_ch1
        {
            get
            {
                return ((string)(this["range_max_ch1"]));
            }
            set
            {
                this["range_max_ch1"] = value;
            }
        }

        /// <summary>
        /// Channel 2 defaults to 0 to 2500, which the tests use as the full amplitude scale.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string range_min_ch2
        {
            get
            {
                return ((string)(this["range_min_ch2"]));
            }
            set
            {
                this["range_min_ch2"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2500")]
        public string range_max_ch2
        {
            get
            {
                return ((string)(this["range_max_ch2"]));
            }
            set
            {
                this["range_max_ch2"] = value;
            }
        }

        /// <summary>
        /// Number of frames the pixel statistics keep, as text; default 10.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public string buffer_length_stat
        {
            get
            {
                return ((string)(this["buffer_length_stat"]));
            }
            set
            {
                this["buffer_length_stat"] = value;
            }
        }

        /// <summary>
        /// Empty by default, so the address box and the command box start blank.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string reg_addr
        {
            get
            {
                return ((string)(this["reg_addr"]));
            }
            set
            {
                this["reg_addr"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string src_proc_cmd
        {
            get
            {
                return ((string)(this["src_proc_cmd"]));
            }
            set
            {
                this["src_proc_cmd"] = value;
            }
        }

        /// <summary>
        /// True by default, so a fresh store shows the about box on start; the tests expect it to
        /// read false once that box has been shown.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool first_start
        {
            get
            {
                return ((bool)(this["first_start"]));
            }
            set
            {
                this["first_start"] = value;
            }
        }
    }
}
