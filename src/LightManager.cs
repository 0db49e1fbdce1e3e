using UnityEngine;

public class LightManager : Singleton<LightManager>
{
    [SerializeField]
    private GameObject SearchLight;
    // Start is called before the first frame update
    void Start()
    {
        // Swings the light to z 60 and back forever, ten seconds per leg.
        iTween.RotateTo(SearchLight, iTween.Hash("time",10f,"z",60f,"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutSine));
    }
}
