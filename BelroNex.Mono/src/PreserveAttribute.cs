/*
 * Empty marker attribute placed on DBObject.Id; linkers that honor an attribute named Preserve
 * keep such members.
 */
using System;

internal class PreserveAttribute : System.Attribute {
	public PreserveAttribute () {}
}
