/*
 * Radar reader that adds nothing, so its inherited stunt handlers do nothing.
 */
using UnityEngine;

public class StuntReaderRadar : StuntReader
{
}
