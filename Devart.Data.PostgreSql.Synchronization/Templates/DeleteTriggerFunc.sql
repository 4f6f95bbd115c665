CREATE FUNCTION {Name}() RETURNS trigger AS $$
BEGIN
  UPDATE {TrackingTable} SET sync_row_is_tombstone = true, sync_update_peer = {TriggerSelector}(),
    sync_timestamp = {LocalCreatePeerTimestamp}
  WHERE {TrackingConditionOld};
  RETURN NULL;
END
$$ LANGUAGE plpgsql
