namespace Assets.Scripts.UI
{
    public static class GameHelper
    {
        /// <summary>
        /// Gives the sprite the height, keeping its width to height ratio.
        /// </summary>
        public static void SetSpriteSizeByHeight(UISprite sprite, int height)
        {
            if (sprite.height > 0)
            {
                sprite.width = sprite.width * height / sprite.height;
            }
            sprite.height = height;
        }
    }
}
