using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the scene's modules in order: modulesOnScreen at Start, then one more each time the player
/// passes into the second active module, unloading the oldest past modulesOnScreen.
/// </summary>
public class LevelBuilder : MonoBehaviour
{
    public int modulesOnScreen = 5;
    public List<Transform> modules;
    public List<Transform> activeModules;

    public event Action<LevelModule> OnModuleLoaded;
    public event Action OnModuleUnloaded;

    private int nextModule;
    private Transform lastInactiveModule;

    void Start()
    {
        for (int i = 0; i < modulesOnScreen; i++)
            LoadNextModule();
    }

    void Update()
    {
        Transform player = Singlet<GameState>.Instance.playerMotor.transform;

        if (activeModules.Count > 1 && player.position.z >= activeModules[1].position.z)
            LoadNextModule();
    }

    private void LoadNextModule()
    {
        if (nextModule >= modules.Count)
            return;

        Transform module = modules[nextModule++];
        module.gameObject.SetActive(true);
        // Appended after activation: PatioModule.OnEnable reads the previous module as the last entry.
        activeModules.Add(module);

        if (OnModuleLoaded != null)
            OnModuleLoaded(module.GetComponent<LevelModule>());

        if (activeModules.Count > modulesOnScreen)
        {
            lastInactiveModule = activeModules[0];
            activeModules.RemoveAt(0);
            lastInactiveModule.gameObject.SetActive(false);

            if (OnModuleUnloaded != null)
                OnModuleUnloaded();
        }
    }

    public Transform GetLastLoadedModule()
    {
        return activeModules[activeModules.Count - 1];
    }

    public Transform GetLastInactiveModule()
    {
        return lastInactiveModule;
    }
}
