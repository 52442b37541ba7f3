using System;

public static class EasingCurve
{
	public enum TweenType
	{
		immediate
	}

	public static float Linear(float start, float end, float value)
	{
		return start + (end - start) * value;
	}

	public static float Spring(float start, float end, float value)
	{
		value = Math.Clamp(value, 0f, 1f);
		value = (MathF.Sin(value * MathF.PI * (0.2f + 2.5f * value * value * value)) * MathF.Pow(1f - value, 2.2f) + value) * (1f + (1.2f * (1f - value)));
		return start + (end - start) * value;
	}

	public static float EaseInCubic(float start, float end, float value)
	{
		return (end - start) * value * value * value + start;
	}

	public static float EaseOutCubic(float start, float end, float value)
	{
		value--;
		return (end - start) * (value * value * value + 1f) + start;
	}

	public static float EaseInOutSine(float start, float end, float value)
	{
		return -(end - start) * 0.5f * (MathF.Cos(MathF.PI * value) - 1f) + start;
	}

	public static float EaseOutBack(float start, float end, float value)
	{
		float s = 1.70158f;
		value--;
		return (end - start) * (value * value * ((s + 1f) * value + s) + 1f) + start;
	}
}
