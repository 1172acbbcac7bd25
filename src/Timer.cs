/*
 * Static coroutine helpers that run a delegate after a delay, when a condition becomes true, or
 * repeatedly under a string key. Keyed tasks keep their running enumerator in CanStopTaskDic so
 * that StopSchedule can stop that exact coroutine, and StopKeys marks keys that have been stopped.
 * Every call overwrites the shared monoBehaviour; LoopTask starts each next cycle on its own behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer
{
    /// <summary>
    /// The last behaviour passed to any method; LoopTask reads its own parameter instead.
    /// </summary>
    private static MonoBehaviour monoBehaviour;

    public static Dictionary<string, IEnumerator> CanStopTaskDic = new Dictionary<string, IEnumerator>();
    public static List<string> StopKeys = new List<string>();

    public delegate void Task();

    /// <summary>
    /// 启动延时任务
    /// </summary>
    /// <param name="delay">延迟时间（单位：秒）</param>
    /// <param name="task">任务（无参无返回值的委托函数）</param>
    /// <param name="IsUnscaleTime">是否不受缩放影响</param>
    public static void Schedule(MonoBehaviour behaviour, float delay, Task task, bool IsUnscaleTime = false)
    {
        monoBehaviour = behaviour;
        // The coroutine lives on the given behaviour, so disabling or destroying that behaviour
        // ends the task.
        monoBehaviour.StartCoroutine(DoTask(task, delay, IsUnscaleTime));
    }

    private static IEnumerator DoTask(Task task, float delay, bool IsUnscaleTime)
    {
        if ( !IsUnscaleTime)
        {
            
            // Scaled time pauses while Time.timeScale is 0; the realtime branch does not.
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return new WaitForSecondsRealtime(delay);
        }

        task();
    }

    
    public static void ScheduleUntil(MonoBehaviour behaviour,System.Func<bool> waitUntil, Task task)
    {
        monoBehaviour= behaviour;
        behaviour.StartCoroutine(DoTask(waitUntil, task));
    }

    private static IEnumerator DoTask( System.Func<bool> waitUntil, Task task)
    {
       
        // WaitUntil tests the predicate once per frame, and the task runs in the first frame it
        // returns true.
        yield return new WaitUntil(waitUntil);

        task();
    }


    /// <summary>
    /// 开启可以停止的任务
    /// </summary>
    /// <param name="behaviour"></param>只能是非静态的Monobehaviour,因为开始的时候当前执行对象可能已经被销毁
    /// <param name="delay"></param>
    /// <param name="task"></param>
    /// <param name="key"></param>
    /// <param name="isLoop"></param>
    public static void StartSchedule(MonoBehaviour behaviour, float delay, Task task,string key,bool isLoop=false)
    {
        monoBehaviour = behaviour;
        IEnumerator tempTask;
        if (isLoop)
            tempTask = LoopTask(monoBehaviour,task, delay, key,isLoop);
        else
            tempTask= RoutineTask(task, delay);
        // Reusing a key replaces the stored enumerator with the new one.
        if (CanStopTaskDic.ContainsKey(key))
        {
            CanStopTaskDic.Remove(key);
        }
        CanStopTaskDic.Add(key, tempTask);
        // Clears an earlier stop mark, so a restarted key is not ended by LoopTask.
        if (StopKeys.Contains(key))
        {
            StopKeys.Remove(key);
        }
       
        monoBehaviour.StartCoroutine(tempTask);

    }

    /// <summary>
    /// 停止任务
    /// </summary>
    /// <param name="key"></param>
    public static void StopSchedule (MonoBehaviour behaviour,string key)
    {
        // An unknown key, or one already stopped or removed, only logs an error.
        if (!CanStopTaskDic.ContainsKey(key))
        {
            Debug_ger.LogError("stop:" + key);
            return;
        }
        monoBehaviour = behaviour;
        var task = CanStopTaskDic[key];
        // StopCoroutine needs the same enumerator instance that was started, which is why the
        // dictionary stores it and LoopTask refreshes it every cycle.
        monoBehaviour.StopCoroutine(task);
        CanStopTaskDic.Remove(key);
        StopKeys.Add(key);
    }
   
    /// <summary>
    /// 循环无限执行可以中断的任务
    /// </summary>
    /// <param name="task"></param>
    /// <param name="delay"></param>
    /// <returns></returns>
    static IEnumerator LoopTask(MonoBehaviour behaviour,Task task,float delay,string key, bool isLoop = false)
    {
        yield return new WaitForSeconds(delay);
        if (behaviour == null)
        {
            Debug_ger.LogError("LoopTask?????  "+key);
            yield break;
        }
        // A key no longer in the dictionary ends the loop quietly.
        if (CanStopTaskDic.ContainsKey(key))
        {
            if (StopKeys.Contains(key))
            {
                StopKeys.Remove(key);
                CanStopTaskDic.Remove(key);
            }
            else
            {
                task();
                // Each cycle builds a new enumerator and stores it under the key, so that
                // StopSchedule always targets the running one. If the GameObject is inactive, the
                // next cycle is not started.
                var tempTask = LoopTask(behaviour,task, delay, key, isLoop);
                CanStopTaskDic.Remove(key);
                CanStopTaskDic.Add(key, tempTask);
                if (behaviour.gameObject.activeSelf)
                {
                    behaviour.StartCoroutine(tempTask);
                }   
            } 
        }
    }
    /// <summary>
    /// A one-shot keyed task; its key stays in CanStopTaskDic after the task has run.
    /// </summary>
    static IEnumerator RoutineTask(Task task, float delay)
    {
        yield return new WaitForSeconds(delay);
        task();
    }
}
