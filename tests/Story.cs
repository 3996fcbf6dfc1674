using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Story
{
    class EnterProbe : MonoBehaviour
    {
        public triggerDetect detect;
        public readonly List<bool> seen = new List<bool>();
        void Update() => seen.Add(detect.enter);
    }

    [Fact]
    public void TriggerDetectEnterHoldsForTheFrameOfEntering()
    {
        var flat = new Flat();
        new Commands(flat).Do("click start");
        var probe = new GameObject("probe").AddComponent<EnterProbe>();
        probe.detect = Flat.Find<triggerDetect>("apartment trigger");
        // The trigger starts at z = 12 and the controller reaches 0.5 ahead: one step of W takes it in.
        flat.player.transform.localPosition = new Vector3(0, 0, 11.49f);
        Input.keysHeld.Add(KeyCode.W);
        for (int i = 0; i < 3; i++) FrameLoop.Step();
        Assert.Equal(new[] { false, true, false }, probe.seen);
    }
}
