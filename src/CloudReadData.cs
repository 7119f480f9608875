/// <summary>
/// Receives the text read from the cloud save; empty when the cloud holds nothing.
/// </summary>
public delegate void CloudReadData(string data);
