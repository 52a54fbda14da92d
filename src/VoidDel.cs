/// <summary>
/// Delegate shapes for callbacks that take nothing, a bool or a float.
/// </summary>
public delegate void VoidDel();

public delegate void VoidBoolDel(bool b);

public delegate void VoidFloatDel(float f);
