/*
 * Caches parts of the stand's hierarchy in Awake, looking up the eye object only when select is
 * Epic. EyeClose, and Activate which calls it, hides that eye and schedules a named method on this
 * component. OnDisable cancels pending invokes only for Epic.
 */
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public class Stand : FindComponent
    {
        public FindComponent.ContentRank select;

        [HideInInspector]
        public Transform netRoot;

        [HideInInspector]
        public Transform ChildRoot;

        [HideInInspector]
        public Transform eyeClose;

        [HideInInspector]
        public Rigidbody2D netSpring;

        public void EyeClose()
        {
            this.eyeClose.gameObject.SetActive(false);
            // The delay is drawn anew on each call, between 0.8 and 1.5 seconds.
            base.Invoke("]g[edd[abY^", Random.Range(0.8f, 1.5f));
        }

        public void Activate() { EyeClose(); }

        public Transform pivot { get { return transform; } }
        public Transform t { get { return transform; } }

        private void OnDisable()
        {
            if (this.select == FindComponent.ContentRank.Epic)
            {
                base.CancelInvoke();
            }
        }

        private void Awake()
        {
            this.netRoot = base.transform.Find("Stand/Net/Root");
            this.ChildRoot = base.transform.GetChild(0);
            // Awake needs a child named Net_SpringDummy that carries a Rigidbody2D.
            this.netSpring = base.transform.Find("Net_SpringDummy").GetComponent<Rigidbody2D>();
            if (this.select == FindComponent.ContentRank.Epic)
            {
                this.eyeClose = this.ChildRoot.Find("Sub_GameObject/Eye_Close");
            }
        }
    }
}
