/// <summary>
/// The language table under the name most scripts read: the same array that SeleccionaIdiomasNuevo fills.
/// </summary>
public static class SeleccionaIdiomas
{
	public static string[,] gameText {
		get { return SeleccionaIdiomasNuevo.gameText2; }
	}
}
