/*
 * Declares UnityEvent subclasses that carry a bool, string or int argument.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityBoolEvent : UnityEvent<bool>
{

}

public class UnityStringEvent : UnityEvent<string>
{

}

public class UnityIntEvent : UnityEvent<int>
{

}
