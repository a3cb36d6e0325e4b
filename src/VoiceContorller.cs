/*
 * Plays the UI sounds: the button click and the flying coins.
 */
using UnityEngine;

public class VoiceContorller : MonoBehaviour
{
    public static VoiceContorller Instence = null;
    public AudioSource m_AudioSource;
    public AudioClip m_DianjiClip;
    public AudioClip m_CoinFlyClip;

    void Awake()
    {
        Instence = this;
    }

    public void PlayDianjiBtn()
    {
        m_AudioSource.PlayOneShot(m_DianjiClip);
    }

    public void PlayCoinFly()
    {
        m_AudioSource.PlayOneShot(m_CoinFlyClip);
    }
}
