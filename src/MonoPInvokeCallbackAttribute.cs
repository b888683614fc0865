/*
 * Defines an attribute whose constructor takes a type and stores nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {
	
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
