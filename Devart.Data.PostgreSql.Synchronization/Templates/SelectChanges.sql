CREATE FUNCTION {Name}(p_sync_min_timestamp bigint, p_sync_peer varchar{FilterParameters})
RETURNS TABLE ({SelectColumnDefinitions}, sync_row_is_tombstone boolean) AS $$
  SELECT {SelectColumns}, side.sync_row_is_tombstone
  FROM {TrackingTable} side LEFT JOIN {Table} base ON {SideJoinCondition}
  WHERE side.sync_timestamp > p_sync_min_timestamp AND side.sync_update_peer IS DISTINCT FROM p_sync_peer{FilterCondition}
$$ LANGUAGE sql
