/*
 * Holds no state or behaviour; its constructor does nothing.
 */
using UnityEngine;

    internal class EmptyHelper {

	public EmptyHelper () {
	}
}
