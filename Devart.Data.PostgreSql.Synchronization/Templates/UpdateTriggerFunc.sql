CREATE FUNCTION {Name}() RETURNS trigger AS $$
BEGIN
  INSERT INTO {TrackingTable} ({TrackingColumns}, sync_row_is_tombstone, sync_update_peer, sync_timestamp)
    VALUES ({NewTrackingValues}, false, {TriggerSelector}(), {LocalCreatePeerTimestamp})
    ON CONFLICT ({TablePrimaryKeyColumns}) DO UPDATE SET sync_row_is_tombstone = false,
      sync_update_peer = EXCLUDED.sync_update_peer, sync_timestamp = EXCLUDED.sync_timestamp{TrackingFilterUpdate};
  RETURN NULL;
END
$$ LANGUAGE plpgsql
