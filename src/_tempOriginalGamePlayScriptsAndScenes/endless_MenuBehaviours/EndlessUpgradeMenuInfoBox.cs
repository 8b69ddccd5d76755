/*
 * Holds the purchase button, purchase box and price text an upgrade icon uses.
 */
using UnityEngine;

public class EndlessUpgradeMenuInfoBox : MonoBehaviour 
{
	public tk2dUIItem purchaseButton;
	
	public GameObject purchaseBox;
	
	public tk2dTextMesh priceTextMesh;
}
