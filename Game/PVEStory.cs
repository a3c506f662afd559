/*
 * Story hook whose Init, Destroy and per-frame Run bodies are empty.
 */
using UnityEngine;

public class PVEStory {
    public PVEStory() {
        Init();
    }
    void Init() {
       
    }

    public void Destroy() {
       
    }

    public void Run(float _time) {
       
    }
}
