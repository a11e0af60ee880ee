/*
 * Declares an empty class with no members or behaviour.
 */
using UnityEngine;
using Zenject;

public class MetronomeForRecorder
{
}
