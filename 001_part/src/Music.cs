using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Music : MonoBehaviour
{
    public float[] freqData = new float[64];
    public AudioListener listener;
    public float[] band;
    public GameObject[] g;
    private Func<float, float> sqrt = Mathf.Sqrt;

    public virtual void Start ()
    {
        // Counts how often the length halves before reaching zero. With 64 bins that is 6, which
        // gives 7 bands and 7 spheres.
        int temp = Extensions.get_length(this.freqData);
        int rashm = 0;
        for (int z = 0; z < Extensions.get_length(this.freqData); z++)
        {
            temp /= 2;
            if (temp == 0)
            {
                break;
            }
            rashm++;
        }

        this.band = new float[rashm + 1];
        this.g = new GameObject[rashm + 1];

        for (int j = 0; j < Extensions.get_length(this.band); j++)
        {
            this.band[j] = 0;
            this.g[j] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            this.g[j].tag = "Sphere1";
            this.g[j].transform.position = new Vector3(((float) j), 0, 10);
        }

        // 15/225 is about 0.067 seconds, so check runs roughly 15 times a second.
        InvokeRepeating("check", 0, ((float) 15) / 225);
    }

    public virtual void check()
    {
        AudioListener.GetSpectrumData(this.freqData, 0, FFTWindow.Rectangular);
        int q = 0;
        int v = 2;
        int i;
        for (i = 0; i < Extensions.get_length(this.freqData); i++)
        {
            float freq = this.freqData[i];
            float f2 = this.band[q];
            this.band[q] = (freq <= f2) ? f2 : freq;
            // A band is shown and reset where it ends: where the threshold v-3 is passed, at
            // i = 0, 2, 6, 14, 30 and 62 for 64 bins, and at the last bin, so bands 0 to 6 are
            // shown and q stays within band and g.
            if (i > v - 3 || i == Extensions.get_length(this.freqData) - 1)
            {
                float j = (this.band[q]) * 32;
                Vector3 g3 = this.g[q].transform.position;
                g3.y = j;
                this.g[q].transform.position = g3;
                this.band[q] = 0;
                q++;
                v *= 2;
            }
        }
    }
}
