/*
 * getLevelElement returns null, so callers receive no elements.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelGenerator : MonoBehaviour {

    public List<LevelElement> getLevelElement() {

        return null;

        
    }

}
