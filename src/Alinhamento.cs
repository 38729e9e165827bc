/// <summary>
/// Nine alignment values, ordered bottom row to top, left to right.
/// </summary>
public enum Alinhamento {
	InferiorEsquerdo = 0,
	InferiorCentral = 1,
	InferiorDireito = 2,
	MeioEsquerdo = 3,
	MeioCentral = 4,
	MeioDireito = 5,
	SuperiorEsquerdo = 6,
	SuperiorCentral = 7,
	SuperiorDireito = 8
}
