// Stand-in for the Boo runtime's Boo.Lang.Runtime.RuntimeServices (Boo.Lang is not served): the
// late-bound Invoke and SetProperty that scr_player uses, by reflection.
using System;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static object Invoke(object target, string name, object[] args) {
			return target.GetType().GetMethod(name, Array.ConvertAll(args, a => a.GetType())).Invoke(target, args);
		}
		// a property, or else a field, of that name
		public static void SetProperty(object target, string name, object value) {
			var type = target.GetType();
			var property = type.GetProperty(name);
			if (property != null) property.SetValue(target, value);
			else type.GetField(name).SetValue(target, value);
		}
	}
}
