/*
 * Spawns a loaded effect prefab under a child of the tagged canvas, found with
 * UnityHelps.FindTheChild. It places the effect at start in local space and destroys it after time
 * seconds.
 */
using UnityEngine;


namespace WELRINOR
{
    public class EffectsAE
    {
        //爆炸的特效2
        public EffectsAE()
        { }
        public void Play(string Path, Vector3 start, float time,Vector3 end, float power = 1)
        {
            Transform Canvas = null;
            Transform Item = null;
            GameObject ball = null;

            Canvas = GameObject.FindGameObjectWithTag(ConstPro.SYS_TAG_CANVAS).transform;
            Item = UnityHelps.FindTheChild(Canvas.gameObject, string.Empty);
            ball = Game.C_Resource.LoadAsset(Path,false);
            ball.transform.SetParent(Item, false);
            ball.transform.localPosition = start;

            TrailRenderer Trail = ball.GetComponent<TrailRenderer>();
            if (Trail != null)
            {
                // Clear removes any trail points recorded before the object was moved to start.
                Trail.Clear();
            }

            GameObject.Destroy(ball,time);


        }
            

       

    }
}
