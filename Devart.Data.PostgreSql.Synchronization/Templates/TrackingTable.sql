CREATE TABLE {Name} (
  {TrackingColumnDefinitions},
  sync_row_is_tombstone boolean NOT NULL DEFAULT false,
  sync_update_peer varchar(36),
  sync_timestamp bigint NOT NULL,
  PRIMARY KEY ({TablePrimaryKeyColumns})
);
INSERT INTO {Name} ({TrackingColumns}, sync_timestamp)
  SELECT {TrackingColumns}, {LocalCreatePeerTimestamp} FROM {Table}
