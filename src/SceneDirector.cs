/*
 * Base for per-scene controllers. Subclasses initialize as a coroutine given the Master, report
 * cleanup success, and may refresh a chest and key display.
 */
using UnityEngine;
using System.Collections;
using System;

public abstract class SceneDirector : MonoBehaviour
{
    public Action onReady;

    /// <summary>
    /// Left for subclasses to fill during InitialSceneAsync.
    /// </summary>
    protected Master m_master;
    protected bool m_initialized = false;

    public abstract IEnumerator InitialSceneAsync(Master master);
    public abstract bool CleanUpScene();

    public virtual void UpdateChestKeyDisplay() { }
}
