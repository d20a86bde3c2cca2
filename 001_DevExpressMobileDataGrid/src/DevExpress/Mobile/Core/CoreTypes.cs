/*
 * Small shared pieces the grid builds on: a min/max pair, a helper that creates Xamarin.Forms
 * bindable properties named by a lambda, a walk up to the nearest visual parent, a type-keyed
 * service registry, gesture kinds with their data, and a popup menu. The menu rebuilds all its
 * buttons whenever its item list changes; a tap closes the menu first and then raises the item's
 * Click.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace DevExpress.Mobile.Core {
	public enum PlatformCore { iOS, Android, WinPhone, Other }
	public struct RangeD {
		readonly double min;
		readonly double max;
		public RangeD(double min, double max) {
			this.min = min;
			this.max = max;
		}
		public double Min { get { return min; } }
		public double Max { get { return max; } }
	}
	public static class BindingUtils {
		/// <summary>
		/// A bindable property named after the member the getter reads.
		/// </summary>
		public static BindableProperty CreateProperty<TOwner, TValue>(Expression<Func<TOwner, TValue>> getter, TValue defaultValue, Action<BindableObject, TValue, TValue> onChanged = null) {
			Expression body = getter.Body;
			// Strips conversions first, since a getter that casts or boxes the member wraps the
			// access in a UnaryExpression; e.g. o => (object)o.Width still yields the name Width.
			while(body is UnaryExpression)
				body = ((UnaryExpression)body).Operand;
			// Throws InvalidCastException when the getter is not a member access, e.g. o =>
			// o.Width * 2.
			string name = ((MemberExpression)body).Member.Name;
			BindableProperty.BindingPropertyChangedDelegate changed = null;
			if(onChanged != null)
				changed = (b, o, n) => onChanged(b, (TValue)o, (TValue)n);
			return BindableProperty.Create(name, typeof(TValue), typeof(TOwner), defaultValue, propertyChanged: changed);
		}
	}
	public static class VisualElementHelper {
		public static VisualElement GetParentView(this VisualElement element) {
			Element parent = element.Parent;
			// Skips non-visual ancestors; the result is null when no ancestor is a VisualElement.
			while(parent != null && !(parent is VisualElement))
				parent = parent.Parent;
			return parent as VisualElement;
		}
	}
	public interface IEnvironmentService {
		int ScreenDpi { get; }
	}
	/// <summary>
	/// Services the platform registers for the grid (none by default).
	/// </summary>
	public class GlobalServices {
		static readonly GlobalServices instance = new GlobalServices();
		readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		public static GlobalServices Instance { get { return instance; } }
		/// <summary>
		/// Keyed by the static type T, so a later call for the same T replaces the earlier service,
		/// and a service registered under its class is not found through an interface type.
		/// </summary>
		public void AddService<T>(T service) { services[typeof(T)] = service; }
		public T GetService<T>() {
			object service;
			// An unregistered type yields default(T), null for reference types, instead of
			// throwing.
			return services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
		}
	}
	public enum Gesture { SingleTap, DoubleTap, LongTap, Scale, SwipeLeft, SwipeRight, HorizontalDrag }
	public class GestureData {
		public Point Location { get; set; }
	}
	public class TapGestureData : GestureData { }
	public class ScaleGestureData : GestureData {
		public double Scale { get; set; }
	}
	public class SwipeGestureData : GestureData { }
	public class DragGestureData : GestureData {
		public double Delta { get; set; }
	}
	public class PopupMenuItem {
		public string Caption { get; set; }
		public event EventHandler Click;
		public void PerformClick() {
			if(Click != null)
				Click(this, EventArgs.Empty);
		}
	}
	/// <summary>
	/// A menu of captioned items; each item is a button that closes the menu and raises the item's Click.
	/// </summary>
	public class PopupMenuView : ContentView {
		readonly ObservableCollection<PopupMenuItem> items = new ObservableCollection<PopupMenuItem>();
		readonly StackLayout panel = new StackLayout { Spacing = 0 };
		public PopupMenuView() {
			Content = panel;
			// Any add, remove or replace rebuilds all buttons; changing an item's Caption
			// afterwards does not update its button.
			items.CollectionChanged += (s, e) => UpdateButtons();
		}
		public IList<PopupMenuItem> Items { get { return items; } }
		public event EventHandler Closed;
		void UpdateButtons() {
			panel.Children.Clear();
			foreach(PopupMenuItem item in items) {
				// Each handler holds its own item.
				PopupMenuItem current = item;
				Button button = new Button { Text = item.Caption };
				button.Clicked += (s, e) => Click(current);
				panel.Children.Add(button);
			}
		}
		public void Click(PopupMenuItem item) {
			// Closes first, so Closed is raised before the item's Click.
			Close();
			item.PerformClick();
		}
		public void Close() {
			if(Closed != null)
				Closed(this, EventArgs.Empty);
		}
	}
}
namespace DevExpress.Mobile.Core.Services {
	public interface IGestureHandlerService {
		bool HandleGesture(Gesture gesture, GestureData data);
	}
}
