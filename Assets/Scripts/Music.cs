using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour
{
    public float[] freqData = new float[64];
    public AudioListener listener;
    public float[] band;
    public GameObject[] g;

    public virtual void Start ()
    {
        // Counts how often the length halves before reaching zero. With 64 bins that is 6, which
        // gives 7 bands and 7 spheres.
        int length = this.freqData.Length;
        int halvings = 0;
        for (int z = 0; z < this.freqData.Length; z++)
        {
            length /= 2;
            if (length == 0)
            {
                break;
            }
            halvings++;
        }

        this.band = new float[halvings + 1];
        this.g = new GameObject[halvings + 1];

        for (int j = 0; j < this.band.Length; j++)
        {
            this.band[j] = 0;
            this.g[j] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            this.g[j].tag = "Sphere1";
            this.g[j].transform.position = new Vector3(j, 0, 10);
        }

        // 15/225 is about 0.067 seconds, so check runs roughly 15 times a second.
        InvokeRepeating("check", 0, 15f / 225);
    }

    public virtual void check()
    {
        AudioListener.GetSpectrumData(this.freqData, 0, FFTWindow.Rectangular);
        int current = 0;
        int bound = 2;
        for (int i = 0; i < this.freqData.Length; i++)
        {
            float freq = this.freqData[i];
            float peak = this.band[current];
            this.band[current] = (freq <= peak) ? peak : freq;
            // A band is shown and reset where it ends: where the threshold bound - 3 is passed, at
            // i = 0, 2, 6, 14, 30 and 62 for 64 bins, and at the last bin, so bands 0 to 6 are
            // shown and current stays within band and g.
            if (i > bound - 3 || i == this.freqData.Length - 1)
            {
                Vector3 position = this.g[current].transform.position;
                position.y = this.band[current] * 32;
                this.g[current].transform.position = position;
                this.band[current] = 0;
                current++;
                bound *= 2;
            }
        }
    }
}
