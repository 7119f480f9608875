using UnityEngine;

// Encargada de leer los diferentes eventos Stuckage ocurridos en el Sprint y dirigirlo a la GUI y a los diferentes handlers.
// Los eventos los pasa un script común entre todos los StuntReader (AIMStuntDetect.cs)
public class StuntReaderSprint : StuntReader
{
}
