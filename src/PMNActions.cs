/// <summary>
/// One- and two-argument generic callbacks, matching the shapes in PMActions.
/// </summary>
public delegate void PMNAction<T>(T t);

public delegate void PMNAction<T, K>(T t, K k);
