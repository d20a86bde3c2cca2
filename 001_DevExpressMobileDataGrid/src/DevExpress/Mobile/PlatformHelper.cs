/*
 * Platform-dependent helpers: which platform the grid runs on and a chooser among per-platform
 * values, a dispatcher that runs queued actions one after another, and formatting of a value by a
 * display format string. The platform is worked out on first read from the Xamarin.Forms runtime
 * platform name and cached until set explicitly.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mobile.Core;
using Xamarin.Forms;

namespace DevExpress.Mobile {
	/// <summary>
	/// The platform the grid runs on; taken from the running Xamarin.Forms platform unless set.
	/// </summary>
	public static class PlatformHelper {
		public static class Platforms {
			public const PlatformCore iOS = PlatformCore.iOS;
			public const PlatformCore Android = PlatformCore.Android;
			public const PlatformCore WinPhone = PlatformCore.WinPhone;
			public const PlatformCore Other = PlatformCore.Other;
		}
		static PlatformCore? platform;
		public static PlatformCore Platform {
			get {
				if(platform == null)
					platform = Device.PlatformServices == null ? PlatformCore.Other : FromRuntimePlatform(Device.RuntimePlatform);
				return platform.Value;
			}
			set { platform = value; }
		}
		static PlatformCore FromRuntimePlatform(string name) {
			switch(name) {
				case Device.iOS: return PlatformCore.iOS;
				case Device.Android: return PlatformCore.Android;
				// UWP maps to WinPhone; any other name maps to Other.
				case Device.UWP: return PlatformCore.WinPhone;
				default: return PlatformCore.Other;
			}
		}
		public static T OnPlatform<T>(T iOS, T android, T winPhone, T other) {
			switch(Platform) {
				case PlatformCore.iOS: return iOS;
				case PlatformCore.Android: return android;
				case PlatformCore.WinPhone: return winPhone;
				default: return other;
			}
		}
	}
	/// <summary>
	/// Runs queued actions in order after the current one ends, on the thread that queued them.
	/// </summary>
	public class ActionDispatcher {
		static readonly ActionDispatcher backgroudDispatcher = new ActionDispatcher();
		public static ActionDispatcher BackgroudDispatcher { get { return backgroudDispatcher; } }
		readonly Queue<Action> actions = new Queue<Action>();
		bool running;
		public void Equeue(Action action) {
			lock(actions)
				actions.Enqueue(action);
			// A call made from inside a running action only enqueues; the outer loop picks the
			// action up, so nested actions run after the current one instead of recursively.
			if(running)
				return;
			running = true;
			try {
				while(true) {
					Action next;
					lock(actions) {
						if(actions.Count == 0)
							break;
						next = actions.Dequeue();
					}
					next();
				}
			}
			finally { running = false; }
		}
	}
	/// <summary>
	/// Formats a value by a display format given either composite ("{0:N2}") or plain ("N2").
	/// </summary>
	public class DisplayTextHelper {
		static readonly DisplayTextHelper instance = new DisplayTextHelper();
		public static DisplayTextHelper Instance { get { return instance; } }
		public string GetDisplayText(string displayFormat, object value) {
			if(value == null)
				return string.Empty;
			if(string.IsNullOrEmpty(displayFormat))
				return value.ToString();
			try {
				// A brace means a composite format, e.g. "{0:N2}" with 3.5 gives "3.50" under a
				// culture that uses a dot.
				if(displayFormat.Contains("{"))
					return string.Format(displayFormat, value);
				IFormattable formattable = value as IFormattable;
				// A plain format goes through IFormattable with a null provider, i.e. the current
				// culture; non-formattable values fall back to ToString.
				return formattable != null ? formattable.ToString(displayFormat, null) : value.ToString();
			}
			catch(FormatException) {
				// A malformed format gives the unformatted text instead of an exception.
				return value.ToString();
			}
		}
	}
}
