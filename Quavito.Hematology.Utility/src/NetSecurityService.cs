/*
 * Reads Windows Firewall rules from the registry and adds or removes rules through netsh.
 * GetFirewallRules walks from the 64-bit HKLM view down to
 * SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\FirewallRules and
 * parses each value into a FirewallRule holding its value name, Name and App.
 * FindFirewallRulesByPath matches those rules against a program path and returns their names, the
 * form FirewallDeleteRule takes. FirewallEnableProgram runs the netsh delete for a rule name
 * before the netsh enable call. The one shared instance holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Quavito.Hematology.Utility
{
    public class NetSecurityService
    {
        private NetSecurityService()
        {
        }

        public static NetSecurityService Instance 
        {
            get { return instance; }
        }

        public List<FirewallRule> GetFirewallRules()
        {
            return this.GetFirewallRulesFromRegistryImpl();
        }

        /// <summary>
        /// Returns null, not an empty list, when rules is null or path is empty. Names are
        /// deduplicated with ordinal, case-sensitive comparison, since several rules may share one
        /// name.
        /// </summary>
        public List<string> FindFirewallRulesByPath(List<FirewallRule> rules, string path)
        {
            if (rules == null || string.IsNullOrEmpty(path))
            {
                return null;
            }
            
            return (from r in rules 
                    where IsFirewallRuleAppMatch(r, path)
                    select r.Name).Distinct().ToList();
        }
        
        public void FirewallDeleteRule(string ruleName)
        {
            this.FirewallDeleteRuleNetshImpl(ruleName);
        }
        
        public void FirewallEnableProgram(string ruleName, string programPath)
        {
            this.FirewallEnableProgramNetshImpl(ruleName, programPath);
        }

        private static string ExpandEnvironmentVariables(string name)
        {
            try
            {
                return Environment.ExpandEnvironmentVariables(name);
            }
            catch (ArgumentNullException)
            {
                return name;
            }
        }
        
        /// <summary>
        /// Both sides are lower-cased, so the match ignores case. The rule's App is tried first as
        /// written, then with environment variables expanded; the given path itself is never
        /// expanded. With ProgramFiles set to C:\Program Files, an App of "%ProgramFiles%\X\x.exe"
        /// matches "c:\program files\x\x.exe".
        /// </summary>
        private static bool IsFirewallRuleAppMatch(FirewallRule rule, string path)
        {
            if (rule == null || string.IsNullOrEmpty(path))
            {
                return false;
            }
            
            // check full path first
            string ruleApp = rule.App;
            if (ruleApp.ToLower() == path.ToLower())
            {
                return true;
            }
            
            // check if env var path
            string ruleAppExpanded = ExpandEnvironmentVariables(ruleApp);
            if (ruleAppExpanded.ToLower() == path.ToLower())
            {
                return true;
            }
            
            return false;
        }

        private static void AddRegistryKey(List<RegistryKey> keys, RegistryKey key)
        {
            if (keys == null || key == null)
            {
                return;
            }

            keys.Add(key);
        }

        /// <summary>
        /// Each key that opens is recorded in keys so it can be disposed later. A key that fails to
        /// open is returned as null and not recorded, and that null then becomes the parent for the
        /// next step.
        /// </summary>
        private static RegistryKey OpenAndAddRegistryKey(List<RegistryKey> keys, RegistryKey sourceKey, string name, bool writable)
        {
            if (keys == null)
            {
                return null;
            }

            RegistryKey nextKey = RegistryHelper.Instance.OpenSubKey(sourceKey, name, writable);
            if (nextKey == null)
            {
                return null;
            }

            keys.Add(nextKey);
            return nextKey;
        }
        
        private List<FirewallRule> GetFirewallRulesFromRegistryImpl()
        {
            List<RegistryKey> keys = new List<RegistryKey>();
            // The second lambda disposes every key collected in keys. It is handed to the scope
            // that this using block closes, which also happens when the block returns.
            using (var objAccess = ObjectAccessScope<List<RegistryKey>>.Enter(keys, ks => { }, ks => 
                                                                                               { 
                                                                                                    ks.ForEach(k => { ObjectHelper.SafeDispose(k); });  
                                                                                               }))
            {
                // The 64-bit view is requested, so even a 32-bit process reads the 64-bit
                // registry.
                var hklm = RegistryHelper.Instance.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                AddRegistryKey(keys, hklm);
                var system = OpenAndAddRegistryKey(keys, hklm, "SYSTEM", false);
                var controlSet = OpenAndAddRegistryKey(keys, system, "CurrentControlSet", false);
                var services = OpenAndAddRegistryKey(keys, controlSet, "Services", false);
                var sharedaccess = OpenAndAddRegistryKey(keys, services, "SharedAccess", false);
                var parameters = OpenAndAddRegistryKey(keys, sharedaccess, "Parameters", false);
                var firewallpolicy = OpenAndAddRegistryKey(keys, parameters, "FirewallPolicy", false);
                var firewallrules = OpenAndAddRegistryKey(keys, firewallpolicy, "FirewallRules", false);
                string[] rulenames = RegistryHelper.Instance.GetValueNames(firewallrules);
                // No value names gives an empty rule list.
                rulenames = rulenames == null ? new string[0] : rulenames;
                List<FirewallRule> rules = new List<FirewallRule>();
                foreach (string r in rulenames)
                {
                    // Values that are not strings, or that are empty, are skipped, as are entries
                    // FromRegistry rejects.
                    string content = RegistryHelper.Instance.GetValue(firewallrules, r) as string;
                    FirewallRule rule = string.IsNullOrEmpty(content) ? null : FirewallRule.FromRegistry(r, content);
                    if (rule != null)
                    {
                        rules.Add(rule);
                    }
                }

                return rules;
            }
        }

        private void FirewallDeleteRuleNetshImpl(string ruleName)
        {
            if (string.IsNullOrEmpty(ruleName))
            {
                return;
            }

            var netsh = new NetshTool();
            ToolExecutResult result = netsh.FirewallDeleteRule(ruleName);
            string stdout = result == null ? string.Empty : result.Stdout;
            // A null netsh result is logged with empty output.
            Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("Netsh.DeleteRule:({0}, {1})", ruleName, stdout);
        }
        
        private void FirewallEnableProgramNetshImpl(string ruleName, string programPath)
        {
            var netsh = new NetshTool();
            ToolExecutResult ret1 = netsh.FirewallDeleteRule(ruleName);
            string stdout1 = ret1 == null ? string.Empty : ret1.Stdout;
            Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("Netsh.DeleteRule when enable rule:({0}, {1})", ruleName, stdout1);
            ToolExecutResult ret2 = netsh.FirewallEnableProgram(ruleName, programPath);
            // Only a null result counts as Fail; any non-null result is logged as OK, whatever its
            // output says.
            string result2 = ret2 == null ? "Fail" : "OK";
            string stdout2 = ret2 == null ? string.Empty : ret2.Stdout;
            Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("Netsh.EnableProgram:({0}, {1}) {2} with output:{3}.", ruleName, programPath, result2, stdout2);
        }
        
        static NetSecurityService instance = new NetSecurityService();
    }
    
    public class FirewallRule
    {
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        
        public string App
        {
            get { return this.app; }
            set { this.app = value; }
        }

        /// <summary>
        /// Content is a set of fields separated by '|'. "Action=Allow|App=C:\a.exe|Name=A" gives an
        /// App of "C:\a.exe" and a Name of "A". A rule with no App= field returns null; a missing
        /// Name= field leaves name null.
        /// </summary>
        internal static FirewallRule FromRegistry(string id, string content)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(content))
            {
                return null;
            }
            
            string[] parts = content.Split('|');
            string appPart = parts.FirstOrDefault(p => p.StartsWith("App="));
            string namePart = parts.FirstOrDefault(p => p.StartsWith("Name="));
            string app = GetStringPartWithoutPrefix(appPart, "App=", null);
            string name = GetStringPartWithoutPrefix(namePart, "Name=", null);
            if (app == null)
            {
                return null;
            }

            return new FirewallRule { id = id, name = name, app = app };
        }

        public override string ToString()
        {
            return this.name;   
        }
        
        /// <summary>
        /// Strips the prefix without checking that the text starts with it; callers pass only parts
        /// already matched by StartsWith. An "App=" with nothing after it gives an empty string.
        /// </summary>
        private static string GetStringPartWithoutPrefix(string text, string prefix, string defaultValue)
        {
            if (text == null || prefix == null)
            {
                return defaultValue;
            }
            
            if (prefix.Length > text.Length)
            {
                return defaultValue;
            }

            return text.Substring(prefix.Length, text.Length - prefix.Length);
        }

        string id = string.Empty;
        string name = string.Empty;
        string app = string.Empty;
    }
}
