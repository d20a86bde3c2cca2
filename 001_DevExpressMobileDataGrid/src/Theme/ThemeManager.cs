/*
 * Holds one process-wide current theme in a lazily created single manager, reached through static
 * members. Setting Theme or ThemeName swaps the theme and notifies both ThemeChanged subscribers
 * and weakly held IThemeChangingHandler objects; RefreshTheme sends the same notice without a
 * swap. Theme names map to theme classes, and unknown names fall back to a platform default.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class Themes {
		public const string Default = "Default";
		public const string Dark = "Dark";
		public const string Light = "Light";
    }
	public class ThemeManager {
		static ThemeManager defaultManager;
		/// <summary>
		/// Created on first use of any static member, and the Default theme is built at that point.
		/// </summary>
		static ThemeManager DefaultManager {
			get {
				if(defaultManager == null)
					defaultManager = new ThemeManager();
				return defaultManager;
			}
		}
		ThemeBase theme;
		/// <summary>
		/// Static and shared across the process; weak references let a registered handler be
		/// collected while the list still holds it.
		/// </summary>
		static List<WeakReference<IThemeChangingHandler>> ThemeChangedHandlers = new List<WeakReference<IThemeChangingHandler>>();
		public static ThemeBase Theme {
			get {
				return DefaultManager.InnerTheme;
			}
			set {
				DefaultManager.InnerTheme = value;
			}
		}
		public static string ThemeName {
			get {
				return DefaultManager.InnerThemeName;
			}
			set {
				DefaultManager.InnerThemeName = value;
			}
		}
		public static void RefreshTheme() {
			DefaultManager.RaiseThemeChanged();
		}
		ThemeBase InnerTheme {
			get {
				return theme;
			}
			set {
				// A change is raised only when a different instance is assigned; reassigning the
				// same object raises nothing, so use RefreshTheme after changing a customizer in
				// place.
				if(theme != value) {
					theme = value;
					RaiseThemeChanged();
				}
			}
		}
		string InnerThemeName {
			get {
				return InnerTheme.Name;
			}
			set {
				// Reads the current theme's Name, so a current theme must exist. A matching name
				// leaves the instance alone.
				if(InnerTheme.Name != value)
					InnerTheme = CreateThemeFromName(value);
			}
		}
		public static event EventHandler ThemeChanged {
			add {
				DefaultManager.InnerThemeChanged += value;
			}
			remove {
				DefaultManager.InnerThemeChanged -= value;
			}
		}
		event EventHandler InnerThemeChanged;
		public static void AddThemeChangedHandler(IThemeChangingHandler handler) {
			ThemeChangedHandlers.Add(new WeakReference<IThemeChangingHandler>(handler));
		}
		ThemeManager() {
			theme = CreateThemeFromName(Themes.Default);
		}
		/// <summary>
		/// Event subscribers are notified first, then each weakly held handler whose target is
		/// still alive.
		/// </summary>
		void RaiseThemeChanged() {
			if(InnerThemeChanged != null)
				InnerThemeChanged(this, EventArgs.Empty);
			foreach(WeakReference<IThemeChangingHandler> reference in ThemeChangedHandlers) {
				IThemeChangingHandler handler;
				if(reference.TryGetTarget(out handler))
					handler.OnThemeChanged();
			}
		}
		ThemeBase CreateThemeFromName(string name) {
			switch(name) {
				case Themes.Default:
					return CreateDefaultTheme();
				case Themes.Dark:
					return new DarkTheme();
				case Themes.Light:
					return new LightTheme();
				// Unknown names get the platform default rather than an exception.
				default:
					return CreateDefaultTheme();
			}
		}
		ThemeBase CreateDefaultTheme () {
		    // Android gets the light theme and every other platform gets the dark theme.
		    if (PlatformHelper.Platform == PlatformCore.Android) {
		        return new LightTheme();
		    }
		    return new DarkTheme();
		}
		internal static ImageSource AcquirePlatformImageSource(string name) {
			return DevExpress.Mobile.Core.ResourceFileImageSource.Create(name);
		}
	}
}
