/*
 * Holds proxy, context and instance GameObject arrays for a layout.
 */
using UnityEngine;
public class Layout : FirstScript {

	public GameObject[] proxies;
	public GameObject[] instanceContext;
	public GameObject[] instances;

}
