CREATE FUNCTION {Name}(p_peer varchar) RETURNS varchar AS $$
  SELECT CASE WHEN p_peer IS NULL THEN NULLIF(current_setting('sync.peer', true), '')
    ELSE set_config('sync.peer', p_peer, true) END
$$ LANGUAGE sql
