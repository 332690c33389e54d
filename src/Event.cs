/*
 * Empty abstract base that most event classes here derive from.
 */
using UnityEngine;

public abstract class Event
{
}
