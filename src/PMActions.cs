/// <summary>
/// Generic callback shapes with zero, one, two or four arguments, plus int, string and string-array
/// forms. PMActionString types four ad events in IPlatformPluginManager.
/// </summary>
public delegate void PMAction();

public delegate void PMActionInt(int value);

public delegate void PMActionString(string value);

public delegate void PMActionStrings(string[] value);

public delegate void PMAction<T>(T t);

public delegate void PMAction<T, K>(T t, K k);

public delegate void PMAction<T, K, L, M>(T t, K k, L l, M m);
