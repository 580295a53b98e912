// Replacement for the Windows firewall COM type library (NetFwTypeLib, HNetCfg.FwPolicy2 and
// HNetCfg.FWRule): only the types and members that IctConsole/Utility/FirewallUtils.cs uses, so that it
// compiles. There is no firewall here; the ProgIDs are not registered, so FirewallUtils gets no object
// and reports false.
using System.Collections;

namespace NetFwTypeLib
{
    /// <summary>Firewall profile types.</summary>
    public enum NET_FW_PROFILE_TYPE2_
    {
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4,
    }

    /// <summary>Rule actions.</summary>
    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK = 0,
        NET_FW_ACTION_ALLOW = 1,
    }

    /// <summary>One firewall rule.</summary>
    public interface INetFwRule
    {
        string Name { get; set; }
        string Description { get; set; }
        string ApplicationName { get; set; }
        NET_FW_ACTION_ Action { get; set; }
        bool Enabled { get; set; }
        string InterfaceTypes { get; set; }
    }

    /// <summary>The rule collection.</summary>
    public interface INetFwRules : IEnumerable
    {
        void Add(INetFwRule rule);
    }

    /// <summary>The firewall policy: whether each profile is on, and its rules.</summary>
    public interface INetFwPolicy2
    {
        bool get_FirewallEnabled(NET_FW_PROFILE_TYPE2_ profileType);
        INetFwRules Rules { get; }
    }
}
