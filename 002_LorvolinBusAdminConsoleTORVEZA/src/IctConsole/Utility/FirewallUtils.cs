/*
 * Adds a Windows Firewall rule that allows an application path, using the HNetCfg COM objects, and
 * reports the outcome as a bool. Nothing is added when the public, private and domain profiles are
 * all off, or when an existing rule already names the same path. False is returned only if a COM
 * call throws.
 */
using System;
using System.Windows.Forms;
using NetFwTypeLib;

namespace IctConsole.Utility
{
	public static class FirewallUtils
	{
		/// <summary>
		/// Create firewall policy rule
		/// </summary>
		public static bool FirewallPolicyRule(string appName, string appPath, string description)
		{
			try
			{
				INetFwRule firewallRule = (INetFwRule)Activator.CreateInstance(
					Type.GetTypeFromProgID("HNetCfg.FWRule"));
				INetFwPolicy2 policyC = (INetFwPolicy2)Activator.CreateInstance(
					Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));

				if (policyC.get_FirewallEnabled(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC)  == false &&
					policyC.get_FirewallEnabled(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE) == false &&
					policyC.get_FirewallEnabled(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN)  == false)
				{
					return true;
				}

				firewallRule.ApplicationName = appPath;
				firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
				firewallRule.Description = description;
				firewallRule.Enabled = true;
				firewallRule.InterfaceTypes = "All";
				firewallRule.Name = appName;

				bool blRuleExist = false;
				// Paths are compared after ToLower on both sides, so C:\App\x.exe matches
				// c:\app\X.EXE. The existing rule's name and action are not checked.
				foreach (INetFwRule rule in policyC.Rules)
				{
					if (!string.IsNullOrEmpty(rule.ApplicationName))
					{
						if (rule.ApplicationName.ToLower() == appPath.ToLower())
						{
							blRuleExist = true;
							break;
						}
					}
				}

				if (blRuleExist == false)
				{
					policyC.Rules.Add(firewallRule);
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}
	}
}
