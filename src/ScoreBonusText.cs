using UnityEngine;
using DG.Tweening;

/// <summary>
/// The "+points" text of a bonus. Its label rises from where the bonus was won, then hides.
/// </summary>
public class ScoreBonusText : MonoBehaviour
{
    public static ScoreBonusText instance;
    public TMPro.TextMeshPro label;

    void Awake()
    {
        instance = this;
    }

    public static void Spawn(int points, Vector3 position)
    {
        CardBoard.instance.Stats.Score += points;

        Transform text = instance.label.transform;
        DOTween.Kill(text);
        instance.label.text = "+" + points;
        instance.label.gameObject.SetActive(true);
        text.position = position;
        text.DOMoveY(100, 1).SetRelative().SetEase(Ease.OutSine)
            .OnComplete(() => { instance.label.gameObject.SetActive(false); });
    }
}
