/*
 * Builds netsh command lines that delete, add or show a Windows Firewall rule by name and runs
 * them through the inherited ToolBase.Execute. Each public method gets a list of option arrays
 * from a private builder and passes it to Execute, which flattens all parts, joins them with
 * spaces and prepends the quoted ExePath. Rule names and program paths are wrapped in double
 * quotes after any quotes inside them are removed.
 */
namespace Quavito.Hematology.Utility
{
    using System.Collections.Generic;

    public class NetshTool : ToolBase
    {
        #region Provide properties regarding netsh information

        public override string ExePath
        {
            get
            {
                // GetCommandLine wraps this in quotes, so every command starts with "netsh.exe".
                return "netsh.exe";
            }
        }

        #endregion

        #region Execute command

        public ToolExecutResult FirewallDeleteRule(string ruleName)
        {
            List<string[]> deleteRuleOptions = GetFirewallDeleteRuleOption(ruleName);
            return Execute(deleteRuleOptions);
        }

        public ToolExecutResult FirewallEnableProgram(string ruleName, string programPath)
        {
            List<string[]> enableProgramOptions = GetFirewallEnableProgramOption(ruleName, programPath);
            return Execute(enableProgramOptions);
        }

        public ToolExecutResult FirewallShowRule(string ruleName)
        {
            List<string[]> showRuleOptions = GetFirewallShowRuleOption(ruleName);
            return Execute(showRuleOptions);
        }

        #endregion

        #region Generate Command line options

        private List<string[]> GetFirewallDeleteRuleOption(string ruleName)
        {
            // Starting from null is fine because AddOption creates the list on its first call.
            List<string[]> options = null;

            options = AddOption(options, new string[] { "advfirewall", "firewall" });
            // For ruleName a"b the command line becomes "netsh.exe" advfirewall firewall delete
            // rule name="ab"; "delete rule" is one element, but the space join gives netsh two
            // tokens.
            options = AddOption(options, new string[] { "delete rule", string.Format(@"name=""{0}""", StripQuotes(ruleName)) });

            return options;
        }
        private List<string[]> GetFirewallEnableProgramOption(string ruleName, string programPath)
        {
            List<string[]> options = null;

            options = AddOption(options, new string[] { "advfirewall", "firewall" });
            // Adds an inbound allow rule, enabled at once, that matches traffic by the program's
            // path.
            options = AddOption(options, new string[]
                {
                    "add rule",
                    string.Format(@"name=""{0}""", StripQuotes(ruleName)),
                    "dir=in",
                    "action=allow",
                    string.Format(@"program=""{0}""", StripQuotes(programPath)),
                    "enable=yes"
                });

            return options;
        }

        private List<string[]> GetFirewallShowRuleOption(string ruleName)
        {
            List<string[]> options = null;

            options = AddOption(options, new string[] { "advfirewall", "firewall" });
            options = AddOption(options, new string[] { "show rule", string.Format(@"name=""{0}""", StripQuotes(ruleName)) });

            return options;
        }

        /// <summary>
        /// Removes double quotes so a value cannot break out of its quoted argument.
        /// </summary>
        private static string StripQuotes(string value)
        {
            // A null value becomes empty, so the option turns into name="".
            return (null == value) ? string.Empty : value.Replace("\"", string.Empty);
        }
        #endregion
    }
    
}
