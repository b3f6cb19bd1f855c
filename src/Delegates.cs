/*
 * Declares shared delegate types: one with no parameters and one that takes an int score.
 */
using UnityEngine;

public class Delegates
{
    public delegate void Callback();

    public delegate void ScoreCallback(int score);
}
