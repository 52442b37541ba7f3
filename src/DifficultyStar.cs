/*
 * Shows a difficulty rating as stars: each two points fill one star, an odd leftover point shows
 * one half star, and images past the rating are hidden.
 */
using UnityEngine.UI;
public class DifficultyStar : UnityEngine.MonoBehaviour
{
	public Image[] m_imgStars;

	public UnityEngine.Sprite m_spriteHalfStar;

	public UnityEngine.Sprite m_spriteFullStar;

	public void SetData(int difficulty)
	{
		// For difficulty 5, indexes 0 and 1 get the full sprite, index 2 gets the half sprite
		// because 5 % 2 is 1, and the rest are hidden.
		int fullStarCount = difficulty / 2;
		for (int i = 0; i < this.m_imgStars.Length; i++)
		{
			if (i < fullStarCount)
			{
				this.m_imgStars[i].gameObject.SetActive(true);
				this.m_imgStars[i].sprite = this.m_spriteFullStar;
				this.m_imgStars[i].SetNativeSize();
			}
			else if (i == fullStarCount)
			{
				if (difficulty % 2 == 1)
				{
					this.m_imgStars[i].gameObject.SetActive(true);
					this.m_imgStars[i].sprite = this.m_spriteHalfStar;
					this.m_imgStars[i].SetNativeSize();
				}
				else
				{
					this.m_imgStars[i].gameObject.SetActive(false);
				}
			}
			else
			{
				this.m_imgStars[i].gameObject.SetActive(false);
			}
		}
	}
}
