// Stand-in for UnityEngine.UI.Dropdown (Unity UI): only its option data types, which the scripts
// use as a list of sprites.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            public OptionData(Sprite image)
            {
                this.image = image;
            }

            public Sprite image { get; set; }
        }

        [System.Serializable]
        public class OptionDataList
        {
            public List<OptionData> options { get; set; } = new List<OptionData>();
        }
    }
}
