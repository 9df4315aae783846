/*
 * Plays UI sound effects through one persistent instance. If no instance exists, GetInstance
 * instantiates the prefab at Resources path "Misc/UIAudioHelper", whose Awake sets the static
 * instance that GetInstance then returns. Awake destroys any later copy, so only the first
 * survives scene loads. TocarClipe and ClickBotao reuse the shared AudioSource, replacing whatever
 * clip it is playing. The other methods play separate clips at the main camera, three of them at
 * half volume.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIAudioHelper : MonoBehaviour
{
    public AudioClip clickBotao;
    public AudioClip ganharEstrela;
    public AudioClip sequenciaMoedas;
    public AudioClip maosInstrutivas;
    public AudioClip pausar;
    public AudioClip retomar;

    public AudioSource audioSrc;

    const string RESOURCE_HELPER = "Misc/UIAudioHelper";
    private static UIAudioHelper instance;

    private static UIAudioHelper GetInstance() {

        if (instance == null)
        {
            //Verifica se ja existe, caso contrario carrega do resource
            GameObject obj = Resources.Load(RESOURCE_HELPER) as GameObject;
            if (obj)
            {
                // Awake runs during Instantiate for an active prefab, so instance is already set
                // when it is returned below.
                Instantiate(obj, Vector3.zero, Quaternion.identity);
            }
            else {
                // When the prefab cannot be loaded, GetInstance returns null.
                return null;
            }
        }

        return instance;
    }
	
    void Awake(){
        // A second copy, for example one from a scene reload, destroys itself, so the first
        // instance and its AudioSource stay in use.
        if (instance)
        {
            Destroy(gameObject);
        }
        else {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public static void TocarClipe(AudioClip clip)
    {
        // Assigning a clip and calling Play restarts the shared source, which cuts off any clip
        // already playing.
        GetInstance().audioSrc.clip = clip;
        GetInstance().audioSrc.Play();
    }

    public static void ClickBotao()
    {
        GetInstance().audioSrc.clip = GetInstance().clickBotao;
        GetInstance().audioSrc.Play();
    }

    public static void GanharEstrela()
    {
        // A missing clip is skipped; PlayClipAtPoint creates a temporary source at the camera, so
        // this sound does not interrupt audioSrc.
        if (GetInstance().ganharEstrela)
        AudioSource.PlayClipAtPoint(GetInstance().ganharEstrela, Camera.main.transform.position);
    }

    public static void SequenciaMoedas()
    {
        if (GetInstance().sequenciaMoedas)
        AudioSource.PlayClipAtPoint(GetInstance().sequenciaMoedas, Camera.main.transform.position);
    }

    public static void MaosInstrutivas()
    {
        if (GetInstance().maosInstrutivas)
            AudioSource.PlayClipAtPoint(GetInstance().maosInstrutivas, Camera.main.transform.position, 0.5f);
    }

    public static void Pausar()
    {
        if (GetInstance().pausar)
        AudioSource.PlayClipAtPoint(GetInstance().pausar, Camera.main.transform.position, 0.5f);
    }

    public static void Retomar()
    {
        if (GetInstance().retomar)
        AudioSource.PlayClipAtPoint(GetInstance().retomar, Camera.main.transform.position, 0.5f);
    }

  
}
