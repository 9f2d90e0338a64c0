using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SettingsManager : MonoBehaviour {

    public virtual void Start () {

        // The slider's own volume and label are applied from its stored value at load. The int
        // argument is not read.
        if (name == "MusicSlider") MusicSlider (0);

        else EffectsSlider (0);

    }

    public virtual void MusicSlider (int Value) {

        transform.parent.FindChild("Name").GetComponent<Text>().text = "  Music            " + Mathf.Round(GetComponent<Slider>().value) + "%";

        // The slider value is rounded to a whole percent before scaling, so 73.6 becomes 74, which
        // gives a volume of 0.74.
        GameObject.Find("MusicSound").GetComponent<AudioSource>().volume = Mathf.Round(GetComponent<Slider>().value) /100;

    }

    public virtual void EffectsSlider (int Value) {

        transform.parent.FindChild("Name").GetComponent<Text>().text = "  Effects       " + Mathf.Round(GetComponent<Slider>().value) + "%";

        GameObject.Find("EffectsSound").GetComponent<AudioSource>().volume = Mathf.Round(GetComponent<Slider>().value) /100;

    }

}
