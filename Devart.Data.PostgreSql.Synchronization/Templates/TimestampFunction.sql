CREATE FUNCTION {Name}() RETURNS bigint AS $$
  SELECT nextval('{Table}')
$$ LANGUAGE sql
