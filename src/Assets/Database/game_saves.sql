-- The online save table that DBManager reads and writes: one row a player, keyed by the player's save id.
CREATE TABLE IF NOT EXISTS game_saves (
    save_id INT NOT NULL PRIMARY KEY,
    amount_lived_days INT NOT NULL,
    progress LONGTEXT NOT NULL,
    save_time DATETIME NOT NULL,
    bundle_version_code INT NOT NULL
);
