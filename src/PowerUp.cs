/*
 * Power Up Base	
 * 
 */
[System.Serializable]
public class PowerUp  {
	
	public string name;
	public string sprite;		// es un nombre de textura
	
}
