// Replacement for EZObjectPools' EZObjectPool: PoolSize inactive copies of Template, handed out by TryGetNextObject.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools {
    public class EZObjectPool : MonoBehaviour {
        public GameObject Template;
        public int PoolSize;
        public bool AutoResize;
        public string PoolName;
        public List<GameObject> ObjectList = new List<GameObject>();
        bool mFilled;

        void Start() { Fill(); }

        void Fill() {
            if (mFilled) return;
            mFilled = true;
            for (int i = 0; i < PoolSize; i++) MakeCopy();
        }

        GameObject MakeCopy() {
            GameObject copy = Instantiate(Template);
            copy.SetActive(false);
            ObjectList.Add(copy);
            return copy;
        }

        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj) {
            Fill();
            obj = null;
            foreach (GameObject g in ObjectList)
                if (g != null && !g.activeSelf) { obj = g; break; }
            if (obj == null && AutoResize) obj = MakeCopy();
            if (obj == null) return false;
            // rot is ignored here, unlike EZObjectPools, which also sets the object's rotation.
            obj.transform.position = pos;
            obj.SetActive(true);
            return true;
        }
    }
}
