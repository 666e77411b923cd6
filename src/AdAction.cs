/*
 * Void callback signatures for ads, taking nothing, an int, a string array, one to three strings,
 * or one or two generic arguments.
 */
using UnityEngine;

public delegate void AdActionStrings(string[] value);
public delegate void AdActionString(string value);
public delegate void AdActionDoubleString(string value1, string value2);
public delegate void AdActionTripleString(string value1, string value2, string value3);
public delegate void AdActionInt(int value);
public delegate void AdAction();
public delegate void AdAction<T>(T t);
public delegate void AdAction<T,K>(T t,K k);
