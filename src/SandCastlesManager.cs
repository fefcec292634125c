/*
 * Holds the scene's phase sequence as a static singleton that the drag controllers use to advance
 * it. Start fires onReset once, then each frame PhaseHandler.Update fires onCurrent for the
 * entries matching currentPhase until EndPhase marks that phase ended and moves on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SandCastlesManager : MonoBehaviour
{
    private static SandCastlesManager _instance;
    public static SandCastlesManager Instance { get => _instance; set => _instance = value; }

    public PhaseHandler phaseHandler;

    private void Awake()
    {
        if (_instance != null)
            Destroy(gameObject);

        _instance = this;
    }

    private void Start()
    {
        phaseHandler.Init();
    }

    private void Update()
    {
        phaseHandler.Update();
    }

    public void EndPhase()
    {
        phaseHandler.EndPhase();
    }

    [System.Serializable]
    public class PhaseHandler
    {
        public int currentPhase = 0;

        public List<Phase> phases = new List<Phase>();

        public UnityEvent onReset;

        public void Init()
        {
            onReset.Invoke();
        }

        public void Update()
        {
            for (var i = 0; i < phases.Count; i++)
            {
                // Matching uses each Phase's current field, while EndPhase marks by list position,
                // so the phase at index i needs current equal to i.
                if (phases[i].current == currentPhase)
                {
                    if (!phases[i].ended)
                    {
                        phases[i].onCurrent.Invoke();
                    }
                    else
                    {
                        onReset.Invoke();
                    }
                }
            }
        }

        public void EndPhase()
        {
            // currentPhase must be below phases.Count or this indexing throws.
            phases[currentPhase].ended = true;
            currentPhase++;
        }

        [System.Serializable]
        public class Phase
        {
            public int current;
            public UnityEvent onCurrent;
            public bool ended;
        }
    }
}
