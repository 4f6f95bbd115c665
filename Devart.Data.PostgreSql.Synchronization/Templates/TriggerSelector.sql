CREATE FUNCTION {Name}() RETURNS varchar AS $$
  SELECT {Table}(NULL)
$$ LANGUAGE sql
