/*
 * One marketed game's id with its image and icon urls, filled by MarketingDataLoader.
 */
namespace Percent {
	public class MarketData {
		public int gameId;
		public string imageUrl;
		public string iconUrl;

		public MarketData (int gameId, string imageUrl, string iconUrl) {
			this.gameId = gameId;
			this.imageUrl = imageUrl;
			this.iconUrl = iconUrl;
		}
	}
}
