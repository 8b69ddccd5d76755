using UnityEngine;
using System.Collections;

public static class RandFuncs
{

	// weighted random index: index i is picked with probabilities[i] / sum of all probabilities
	public static int Sample(float[] probabilities)
	{
		float total = 0;
		foreach (float probability in probabilities)
		{
			total += probability;
		}

		float randomPoint = Random.value * total;

		for (int i = 0; i < probabilities.Length; i++)
		{
			if (randomPoint < probabilities[i])
			{
				return i;
			}
			randomPoint -= probabilities[i];
		}

		return probabilities.Length - 1;
	}
}
