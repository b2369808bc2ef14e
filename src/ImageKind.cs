/*
 * Image size kinds, sent as their integer value in image requests.
 */
namespace Selbetra
{
	public enum ImageKind {
		Undefined = 0,
		Fullscreen = 1,
		Banner = 2,
		List = 3,
		Detalhe = 4
	}
}
