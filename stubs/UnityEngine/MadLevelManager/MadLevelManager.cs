// Stand-in for Mad Level Manager (namespace MadLevelManager): sprites and texts keep what is set, and
// MadFreeDraggable.MoveToLocal moves its object to the local position over the given time.
// Not Mad Level Manager's code; written from the game's callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace MadLevelManager
{
    public class MadSprite : MonoBehaviour
    {
        public Color tint = Color.white;
    }
    public class MadLevelIcon : MadSprite { }

    public class MadText : MonoBehaviour
    {
        public string text = "";
    }

    public class MadFreeDraggable : MonoBehaviour
    {
        public void MoveToLocal(Vector2 position, MadiTween.EaseType easeType, float time) =>
            iTween.Begin(gameObject, new Vector3(position.x, position.y, transform.localPosition.z), time, false, true);
    }

    public class MadiTween
    {
        public enum EaseType { easeInQuad }
    }
}
