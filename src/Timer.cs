/*
 * Runs a callback, with or without one argument, after a delay. It does this by starting a
 * coroutine on a MonoBehaviour the caller passes in.
 */
using System.Collections;
using UnityEngine;

public class Timer
{
    public delegate void delegat<T>(T param);
    public delegate void delegat();
    

    // For function with parameter

    // Schedule a function to execute after a delay
    public static void Schedule<T>(MonoBehaviour behaviour, float delay, delegat<T> task, T param)
    {
        // The coroutine belongs to the given behaviour, so it stops if that behaviour's GameObject
        // is destroyed or deactivated.
        behaviour.StartCoroutine(Execute(task, param, delay));
    }

    // Execute function after a delay
    static IEnumerator Execute<T>(delegat<T> task, T param, float delay)
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds back the call.
        yield return new WaitForSeconds(delay);
        task(param);
    }

    // For function without paramter

    // Schedule a function to execute after a delay
    public static void Schedule(MonoBehaviour behaviour, float delay, delegat task)
    {
        behaviour.StartCoroutine(Execute(task, delay));
    }

    // Execute function after a delay
    static IEnumerator Execute(delegat task, float delay)
    {
        yield return new WaitForSeconds(delay);
        task();
    }
}
