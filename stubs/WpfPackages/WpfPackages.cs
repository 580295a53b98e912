// Replacement for the WPF packages MahApps.Metro, MaterialDesignThemes, ControlzEx and
// Microsoft.Xaml.Behaviors.Wpf, which NuGet does not serve here. It holds only the types and
// members the project uses, working in the plainest way: a theme is a few Application resources
// under the packages' own keys (MaterialDesign: MaterialDesignPaper, MaterialDesignBody,
// PrimaryHueMidBrush, SecondaryHueMidBrush; MahApps: WhiteBrush, BlackBrush).
// Used by the login tool (001): IBaseTheme, Theme.Dark/Light/Create, PaletteHelper.SetTheme and
// ThemeManager.ChangeAppTheme.
// The admin console's (002) controls are in MahApps.Metro.Controls.cs, MaterialDesignThemes.Wpf.Controls.cs,
// ControlzEx.cs and Microsoft.Xaml.Behaviors.cs; the XAML namespace mappings in XmlnsDefinitions.cs.
using System;
using System.Windows;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>Base theme (light or dark): the paper (background) and body (text) colors.</summary>
    public interface IBaseTheme
    {
        Color MaterialDesignPaper { get; }
        Color MaterialDesignBody { get; }
    }

    /// <summary>A base theme with a primary and a secondary color.</summary>
    public class Theme
    {
        private class BaseTheme : IBaseTheme
        {
            public Color MaterialDesignPaper { get; set; }
            public Color MaterialDesignBody { get; set; }
        }

        /// <summary>The packages' dark base colors.</summary>
        public static IBaseTheme Dark { get; } = new BaseTheme { MaterialDesignPaper = Color.FromRgb(0x30, 0x30, 0x30), MaterialDesignBody = Color.FromArgb(0xDD, 0xFF, 0xFF, 0xFF) };

        /// <summary>The packages' light base colors.</summary>
        public static IBaseTheme Light { get; } = new BaseTheme { MaterialDesignPaper = Color.FromRgb(0xFA, 0xFA, 0xFA), MaterialDesignBody = Color.FromArgb(0xDD, 0x00, 0x00, 0x00) };

        public IBaseTheme Base { get; private set; }
        public Color PrimaryMid { get; private set; }
        public Color SecondaryMid { get; private set; }

        public static Theme Create(IBaseTheme baseTheme, Color primary, Color accent)
        {
            if (baseTheme == null)
            {
                throw new ArgumentNullException(nameof(baseTheme));
            }
            return new Theme { Base = baseTheme, PrimaryMid = primary, SecondaryMid = accent };
        }
    }

    /// <summary>Applies a theme to the running application's resources.</summary>
    public class PaletteHelper
    {
        public void SetTheme(Theme theme)
        {
            ResourceDictionary resources = Application.Current.Resources;
            resources["MaterialDesignPaper"] = new SolidColorBrush(theme.Base.MaterialDesignPaper);
            resources["MaterialDesignBody"] = new SolidColorBrush(theme.Base.MaterialDesignBody);
            resources["PrimaryHueMidBrush"] = new SolidColorBrush(theme.PrimaryMid);
            resources["SecondaryHueMidBrush"] = new SolidColorBrush(theme.SecondaryMid);
        }
    }
}

namespace MahApps.Metro
{
    /// <summary>Base theme switch ("BaseLight" or "BaseDark").</summary>
    public static class ThemeManager
    {
        /// <summary>Sets MahApps' background (WhiteBrush) and text (BlackBrush) for the base theme; an unknown name throws.</summary>
        public static void ChangeAppTheme(Application app, string themeName)
        {
            bool dark;
            switch (themeName)
            {
                case "BaseLight": dark = false; break;
                case "BaseDark": dark = true; break;
                default: throw new ArgumentException("Unknown base theme: " + themeName, nameof(themeName));
            }
            app.Resources["WhiteBrush"] = new SolidColorBrush(dark ? Color.FromRgb(0x25, 0x25, 0x25) : Colors.White);
            app.Resources["BlackBrush"] = new SolidColorBrush(dark ? Colors.White : Colors.Black);
        }
    }
}
