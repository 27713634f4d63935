// Stand-in for UnityScript.Lang.Array, the JavaScript-style array of Unity 4's UnityScript runtime,
// which comes with Unity and can't be had here.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {

public class Array {
	private List<object> items = new List<object> ();

	// an index past the end grows it
	public object this[int index] {
		get { return index < items.Count ? items[index] : null; }
		set {
			while (items.Count <= index)
				items.Add (null);
			items[index] = value;
		}
	}

	// ascending
	public void sort () { items.Sort (Comparer.Default.Compare); }
}
}
